/*
 * Carries one imported entity together with the import issues that the base class stores.
 */
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Entities;
using System.Collections.Generic;

namespace solroFen.Studio.Web.Import.Results;

internal class ImportResult<T> : ImportResultBase<T>
where T : Entity
{
    public ImportResult(T result, IEnumerable<ImportIssue>? issues = null) : base(issues)
    {
        Result = result;
    }

    public T Result { get; }
}
