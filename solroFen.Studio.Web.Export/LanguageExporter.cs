/*
 * Writes languages.json, which lists every solution language, and then one translation file per
 * language in the "i18n" subfolder. The languages are read in the same order for both outputs.
 * Each translation file is named by the language code, for example "i18n/de.json".
 */
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.Localization;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Json;
using Language = solroFen.Studio.Core.Entities.Localization.Language;

namespace solroFen.Studio.Web.Export;

internal class LanguageExporter
{
    private readonly IExportFileWriter _fileWriter;

    public LanguageExporter(IExportFileWriter fileWriter)
    {
        _fileWriter = fileWriter;
    }

    public void ExportLanguages(Project project, string rootFolder)
    {
        var jsonLanguages = new LanguagesRoot
        {
            Languages = project.Solution.Languages.Select(ExportLanguage).ToArray()
        };

        _fileWriter.WriteJson(rootFolder, "languages.json", jsonLanguages);

        var translationsFolder = Path.Combine(rootFolder, "i18n");
        foreach (Language language in project.Solution.Languages)
        {
            TranslationsRoot translations = ExportTranslations(language);
            // The file name uses the code as stored, without changing case, while the CountryCode
            // field below is upper-cased.
            _fileWriter.WriteJson(translationsFolder, $"{language.LanguageCode}.json", translations);
        }
    }

    private TranslationsRoot ExportTranslations(Language language)
    {
        var translations = new TranslationsRoot();
        foreach (Translation translation in language.Translations)
        {
            // Every translation is stored under its key in the object's content map.
            translations.Content_from_config_json[translation.Key] = translation.Value;
        }

        return translations;
    }

    private Web.Json.Language ExportLanguage(Language language)
    {
        // With LanguageCode "de" and RegionCode "AT", CountryCode becomes "DE" and Locale becomes
        // "de-AT"; upper-casing uses the current culture.
        return new Web.Json.Language
        {
            CountryCode = language.LanguageCode.ToUpper(),
            LanguageName = language.LanguageName,
            RegionName = language.RegionName,
            Locale = $"{language.LanguageCode}-{language.RegionCode}",
            Default = language.IsDefault,
        };
    }
}
