/*
 * Fills six fixed language sections of the resources object (German, English, Czech, French,
 * Italian, Spanish) with key-to-text pairs from the solution's languages. For each section, the
 * first language with exactly that code is used. Without one, the solution's first language marked
 * as default is copied in its place. When neither exists, the section is left untouched.
 */
using System.Linq;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Localization;
using solroFen.Studio.Mobile.Json;

namespace solroFen.Studio.Mobile.Export.Resources;

internal class TranslationExporter
{
    internal void ExportLanguages(Json.Resources resources, Solution solution)
    {
        // The code match is exact and case-sensitive. Example: in a solution with only an "en"
        // language marked as default, all six sections receive the English texts.
        var germanTranslation = solution.Languages.FirstOrDefault(l => l.LanguageCode == "de") ?? solution.Languages.FirstOrDefault(l => l.IsDefault);
        ExportLanguage(resources.German, germanTranslation);

        var englishTranslation = solution.Languages.FirstOrDefault(l => l.LanguageCode == "en") ?? solution.Languages.FirstOrDefault(l => l.IsDefault);
        ExportLanguage(resources.English, englishTranslation);

        var czechTranslation = solution.Languages.FirstOrDefault(l => l.LanguageCode == "cs") ?? solution.Languages.FirstOrDefault(l => l.IsDefault);
        ExportLanguage(resources.Czech, czechTranslation);

        var frenchTranslation = solution.Languages.FirstOrDefault(l => l.LanguageCode == "fr") ?? solution.Languages.FirstOrDefault(l => l.IsDefault);
        ExportLanguage(resources.French, frenchTranslation);

        var italianTranslation = solution.Languages.FirstOrDefault(l => l.LanguageCode == "it") ?? solution.Languages.FirstOrDefault(l => l.IsDefault);
        ExportLanguage(resources.Italian, italianTranslation);

        var spanishTranslation = solution.Languages.FirstOrDefault(l => l.LanguageCode == "es") ?? solution.Languages.FirstOrDefault(l => l.IsDefault);
        ExportLanguage(resources.Spanish, spanishTranslation);
    }

    private void ExportLanguage(ResourceLanguage resourceLanguage, Language? language)
    {
        // No matching and no default language leaves the section as it was instead of clearing it.
        if (language == null)
        {
            return;
        }

        foreach (var translation in language.Translations)
        {
            // Indexer assignment: a key already in the section is overwritten rather than
            // rejected.
            resourceLanguage.Texts[translation.Key] = translation.Value;
        }
    }
}
