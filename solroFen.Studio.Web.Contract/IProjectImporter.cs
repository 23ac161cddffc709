/*
 * Imports a project described by a request asynchronously; the token allows cancelling, and the
 * optional progress sink receives double values.
 */
using solroFen.Studio.Core.Contract.Issues.Import;

namespace solroFen.Studio.Web.Contract;

public interface IProjectImporter
{
    Task<ImportProjectResult> ImportProjectAsync(ImportProjectRequest request, CancellationToken token, IProgress<double> progress = null);
}
