/*
 * Reads import JSON files from disk and deserializes them with Newtonsoft.Json into file map,
 * config, settings, language and translation objects. Each loader reads the whole file
 * asynchronously, and its result may be null. Translation loading picks a file by country code and
 * returns a warning instead of throwing when none matches. GetAbsoluteJsonFilePath resolves
 * configured relative paths against the config location.
 */
using Newtonsoft.Json;

using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Web.Import.Resources;
using solroFen.Studio.Web.Import.Languages;
using solroFen.Studio.Web.Json;

namespace solroFen.Studio.Web.Import
{
    internal class ImportRepository
    {
        public async Task<FileMap?> LoadFileMapAsync(string fileMapPath)
        {
            return JsonConvert.DeserializeObject<FileMap>(await File.ReadAllTextAsync(fileMapPath));
        }

        public async Task<Config?> LoadConfigAsync(string configPath)
        {
            return JsonConvert.DeserializeObject<Config>(await File.ReadAllTextAsync(configPath));
        }

        public async Task<Json.Settings.Settings?> LoadSettingsAsync(string settingsPath)
        {
            return JsonConvert.DeserializeObject<Json.Settings.Settings>(await File.ReadAllTextAsync(settingsPath));
        }

        public async Task<LanguagesRoot?> LoadLanguagesAsync(string languagesPath)
        {
            return JsonConvert.DeserializeObject<LanguagesRoot>(await File.ReadAllTextAsync(languagesPath));
        }

        public async Task<ImportTranslationResult> LoadTranslationsAsync(Language language, string i18nPath)
        {
            // Only the top level of i18nPath is searched, and GetFiles throws if that directory
            // does not exist.
            string[] translationFilePaths = Directory.GetFiles(i18nPath);
            List<ImportIssue> issues = new();

            string translationFileName = $"{language.CountryCode}.json";
            // Matches on the end of the path, ignoring case, so for code DE a file named de.json
            // matches; if several match, the first one returned by GetFiles is used.
            string? translationFilePath = translationFilePaths.FirstOrDefault(f => f.EndsWith(translationFileName, StringComparison.OrdinalIgnoreCase));
            if (translationFilePath == null)
            {
                issues.Add(new ImportWarning(String.Format(Translations.NoTranslationFileForCountryCode,
                    language.CountryCode)));
                // The warning is the only issue, and the caller gets no translations.
                return new ImportTranslationResult(null, issues);
            }

            // On success the issues argument is null, not an empty list.
            return new ImportTranslationResult(JsonConvert.DeserializeObject<TranslationsRoot>(
                await File.ReadAllTextAsync(translationFilePath)), null);
        }

        public string? GetAbsoluteJsonFilePath(string configLocation, string? relativeJsonFilePath)
        {
            // A null, empty or whitespace path means no file is configured.
            if (String.IsNullOrWhiteSpace(relativeJsonFilePath))
            {
                return null;
            }

            // If the json file was not installed within the default directory /assets/config/,
            // determine the path from the config repository's location.
            const string jsonFileLocation = "assets/config/";

            // Paths under the default folder are rebased onto configLocation, so
            // assets/config/i18n/en.json becomes configLocation combined with i18n/en.json.
            if (relativeJsonFilePath.StartsWith(jsonFileLocation))
            {
                return Path.Combine(configLocation, relativeJsonFilePath[jsonFileLocation.Length..]);
            }

            DirectoryInfo configDirectory = new (configLocation);
            // Other paths are resolved from two levels above configLocation; for
            // /app/src/assets/config that is /app/src.
            DirectoryInfo? rootDirectory = configDirectory.Parent?.Parent;
            // Null when configLocation has fewer than two parent levels or that directory is
            // missing on disk.
            if (rootDirectory is null or { Exists: false })
            {
                return null;
            }

            return Path.Combine(rootDirectory.FullName, relativeJsonFilePath);
        }
    }
}
