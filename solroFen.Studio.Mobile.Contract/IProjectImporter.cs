/*
 * Defines a cancellable asynchronous project import that reports progress as a double and returns
 * an import result.
 */
using solroFen.Studio.Core.Contract.Issues.Import;

namespace solroFen.Studio.Mobile.Contract;

public interface IProjectImporter
{
    Task<ImportProjectResult> ImportProjectAsync(ImportProjectRequest request, CancellationToken token, IProgress<double> progress);
}
