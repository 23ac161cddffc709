/*
 * Builds the solution's Language entities from the languages file the file map names, then fills
 * each language's translations from that language's file in the i18n folder. ImportLanguagesAsync
 * resolves both paths against sourceLocation and loads both kinds of file through one
 * ImportRepository. It returns the languages together with the issues that translation loading
 * reports, in an ImportLanguagesResult. Languages keep the order the file lists them in.
 */
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Entities.Localization;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Json;
using Language = solroFen.Studio.Core.Entities.Localization.Language;

namespace solroFen.Studio.Web.Import.Languages
{
    /// <summary>
    /// Reads languages.json and each language's i18n file into languages of the solution. A file
    /// map without languages, or a missing file, gives no languages.
    /// </summary>
    internal class LanguageImporter
    {
        public async Task<ImportLanguagesResult> ImportLanguagesAsync(string sourceLocation, FileMap fileMap, Solution solution)
        {
            var repository = new ImportRepository();
            var languages = new List<Language>();
            var issues = new List<ImportIssue>();
            // A languages file that is unnamed or missing is not treated as an error: the result
            // is empty and carries no issue.
            if (fileMap.Languages == null || !File.Exists(Path.Combine(sourceLocation, fileMap.Languages)))
            {
                return new ImportLanguagesResult(languages, issues);
            }

            var languagesRoot = await repository.LoadLanguagesAsync(Path.Combine(sourceLocation, fileMap.Languages));
            var i18nPath = fileMap.I18nFolder == null ? null : Path.Combine(sourceLocation, fileMap.I18nFolder);
            // If the repository returns a null root, the loop runs over an empty sequence, so
            // there are no languages and no exception.
            foreach (var jsonLanguage in languagesRoot?.Languages ?? [])
            {
                // The locale "de-DE" gives language "de" and region "DE".
                var locale = (jsonLanguage.Locale ?? string.Empty).Split('-');
                // CountryCode wins over the locale for the language code. For example, CountryCode
                // "DE" gives "de", and with no CountryCode, locale "de-DE" gives "de". An empty or
                // absent Locale splits into one empty part, so the region is empty.
                var language = new Language(solution)
                {
                    LanguageCode = jsonLanguage.CountryCode?.ToLower() ?? locale[0],
                    RegionCode = locale.Length > 1 ? locale[1] : string.Empty,
                    LanguageName = jsonLanguage.LanguageName ?? string.Empty,
                    RegionName = jsonLanguage.RegionName ?? string.Empty,
                    IsDefault = jsonLanguage.Default
                };

                // Without an existing i18n folder the language is still added, with no
                // translations and no issue.
                if (i18nPath != null && Directory.Exists(i18nPath))
                {
                    var translationResult = await repository.LoadTranslationsAsync(jsonLanguage, i18nPath);
                    issues.AddRange(translationResult.Issues);
                    // Each key/value pair of the file's content_from_config.json section becomes
                    // one Translation owned by this language. A null result adds nothing.
                    foreach (var entry in translationResult.Translations?.Content_from_config_json ?? new Dictionary<string, string>())
                    {
                        language.Translations.Add(new Translation(language) { Key = entry.Key, Value = entry.Value });
                    }
                }

                languages.Add(language);
            }

            return new ImportLanguagesResult(languages, issues);
        }
    }

    /// <summary>
    /// Copies both sequences into arrays once, at construction.
    /// </summary>
    internal class ImportLanguagesResult(IEnumerable<Language> languages, IEnumerable<ImportIssue> issues)
    {
        public Language[] Languages { get; } = languages.ToArray();

        public ImportIssue[] Issues { get; } = issues.ToArray();
    }
}
