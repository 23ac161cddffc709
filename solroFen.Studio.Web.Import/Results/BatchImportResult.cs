/*
 * Wraps a sequence of imported entities together with their import issues; the constructor that
 * takes only issues sets an empty sequence as the result.
 */
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Entities;
using System.Collections.Generic;

namespace solroFen.Studio.Web.Import.Results;

internal class BatchImportResult<T> : ImportResultBase<T>
where T : Entity
{
    public BatchImportResult(IEnumerable<T> result, IEnumerable<ImportIssue>? issues = null) : base(issues)
    {
        Result = result;
    }

    public BatchImportResult(IEnumerable<ImportIssue> issues) : base(issues)
    {
        Result = [];
    }

    public IEnumerable<T> Result { get; }
}
