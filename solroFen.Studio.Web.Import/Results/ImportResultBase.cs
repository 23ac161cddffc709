/*
 * Base for the entity import results; it copies any given issues into an array, or uses an empty
 * array when null is passed.
 */
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Entities;
using System.Collections.Generic;
using System.Linq;

namespace solroFen.Studio.Web.Import.Results;

public abstract class ImportResultBase<T>
where T : Entity
{
    public ImportResultBase(IEnumerable<ImportIssue>? issues = null)
    {
        Issues = issues?.ToArray() ?? [];
    }

    public ImportIssue[] Issues { get; }
}
