/*
 * Declares solution-scoped operations that return a FetchClassesResult, either loading from a
 * cache or fetching with cancellation and double-valued progress, plus clearing the cache.
 */
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.InformationService.Contract;

public interface ICacheManager
{
    Task<FetchClassesResult> LoadClassesAsync(Solution solution);
    Task<FetchClassesResult> LoadCacheAsync(Solution solution);
    void ClearCache();
    Task<FetchClassesResult> FetchClassesAsync(Solution solution, CancellationToken token, IProgress<double> progress);
}
