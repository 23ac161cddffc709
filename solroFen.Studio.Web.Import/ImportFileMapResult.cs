/*
 * Carries the result of loading a file map: the map, which may be null, plus a copy of the import
 * issues, empty when none are passed.
 */
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Web.Json;

namespace solroFen.Studio.Web.Import
{
    internal class ImportFileMapResult
    {
        public FileMap? FileMap { get; }

        public ImportIssue[] Issues { get; }

        public ImportFileMapResult(FileMap? fileMap, IEnumerable<ImportIssue>? issues = null)
        {
            FileMap = fileMap;
            Issues = issues?.ToArray() ?? Array.Empty<ImportIssue>();
        }

        /// <summary>
        /// This issues-only form leaves FileMap null.
        /// </summary>
        public ImportFileMapResult(IEnumerable<ImportIssue> issues)
        {
            Issues = issues.ToArray();
        }
    }
}
