/*
 * Pairs an imported Config with the issues found while reading it, and stores the issues as an
 * array that is empty when none are given.
 */
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Web.Json;
using System.Collections.Generic;
using System.Linq;

namespace solroFen.Studio.Web.Import.Results;

internal class ImportConfigResult
{
    public Config Config { get; }

    public ImportIssue[] Issues { get; }

    public ImportConfigResult(Config config, IEnumerable<ImportIssue>? issues = null)
    {
        Config = config;
        Issues = issues?.ToArray() ?? [];
    }

    /// <summary>
    /// Takes only issues and assigns no Config.
    /// </summary>
    public ImportConfigResult(IEnumerable<ImportIssue> issues)
    {
        Issues = issues.ToArray();
    }
}
