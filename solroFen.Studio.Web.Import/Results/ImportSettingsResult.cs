/*
 * Pairs imported Settings with their import issues, which are stored as an array that is empty
 * when no issues are passed.
 */
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Web.Json.Settings;
using System.Collections.Generic;
using System.Linq;

namespace solroFen.Studio.Web.Import.Results;

internal class ImportSettingsResult
{
    public Settings Settings { get; }

    public ImportIssue[] Issues { get; }

    public ImportSettingsResult(Settings settings, IEnumerable<ImportIssue>? issues = null)
    {
        Settings = settings;
        Issues = issues?.ToArray() ?? [];
    }

    /// <summary>
    /// Takes only issues, so Settings is never assigned.
    /// </summary>
    public ImportSettingsResult(IEnumerable<ImportIssue> issues)
    {
        Issues = issues.ToArray();
    }
}
