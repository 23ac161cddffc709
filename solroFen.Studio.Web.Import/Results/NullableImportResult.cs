/*
 * Import result whose entity may be absent, with issues that the base class stores.
 */
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Entities;
using System.Collections.Generic;

namespace solroFen.Studio.Web.Import.Results;

public class NullableImportResult<T> : ImportResultBase<T>
where T : Entity
{
    public NullableImportResult(T? result, IEnumerable<ImportIssue>? issues = null) : base(issues)
    {
        Result = result;
    }

    /// <summary>
    /// Takes only issues and leaves Result null.
    /// </summary>
    public NullableImportResult(IEnumerable<ImportIssue> issues) : base(issues)
    {
    }

    public T? Result { get; }
}
