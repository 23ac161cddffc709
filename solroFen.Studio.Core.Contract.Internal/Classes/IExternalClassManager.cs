/*
 * Declares how a solution's external classes are loaded, initialized, listed and fetched, where
 * fetching can be cancelled through a token and reports progress as a double.
 */
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.External;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Internal.Classes;

public interface IExternalClassManager
{
    Task LoadClassesAsync(Solution solution);

    IEnumerable<ExternalClass> GetExternalClasses();

    Task<FetchClassesResult> FetchClassesAsync(Solution solution, CancellationToken token, IProgress<double> progress);

    Task InitializeAsync(Solution solution);
}
