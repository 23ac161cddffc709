using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Web.Json;

namespace solroFen.Studio.Web.Import.Languages
{
    /// <summary>
    /// The translations read for one language, or null with a warning when it has no file.
    /// </summary>
    internal class ImportTranslationResult
    {
        public TranslationsRoot? Translations { get; }

        public ImportIssue[] Issues { get; }

        public ImportTranslationResult(TranslationsRoot? translations, IEnumerable<ImportIssue>? issues)
        {
            Translations = translations;
            Issues = issues?.ToArray() ?? Array.Empty<ImportIssue>();
        }
    }
}
