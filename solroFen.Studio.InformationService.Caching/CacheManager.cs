/*
 * Holds the active solution's entity descriptors in memory, fills them from a cache repository or
 * from the descriptor fetcher, and returns each set converted to external classes.
 * LoadClassesAsync lets overlapping callers share one pending fetch through a stored task and
 * cancellation source, which ClearCache cancels. A successful fetch is saved and then replaces the
 * list, while a cancelled, null or failed fetch returns the current list converted. An hourly
 * timer reruns LoadClassesAsync while a solution is active.
 */
using solroFen.Studio.InformationService.Contract;
using solroFen.Studio.Core.Entities;
using System;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Contract.Internal.Messages;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Extensions;

namespace solroFen.Studio.InformationService.Caching
{
    public class CacheManager : ICacheManager
    {
        private readonly ICacheRepository _cacheRepository;
        private readonly IEntityDescriptorFetcher _entityDescriptorFetcher;
        private readonly ILogger _logger;
        private readonly IMessageBroker _messageBroker;
        private readonly Core.Entities.Workspace _workspace;

        private readonly EntityDescriptorToExternalClassConverter _converter = new EntityDescriptorToExternalClassConverter();
        /// <summary>
        /// Last loaded descriptors; every failed or cancelled fetch returns these converted, so
        /// they serve as the fallback result.
        /// </summary>
        private readonly List<VellaLio.EntityDescriptor> _entityDescriptors = new List<VellaLio.EntityDescriptor>();

        /// <summary>
        /// Set while a fetch runs, so overlapping LoadClassesAsync calls await the same fetch
        /// instead of starting another.
        /// </summary>
        private Task<FetchClassesResult?>? _loadFromDataSourceTask;
        private CancellationTokenSource? _cancellationTokenSource;

        public CacheManager(ICacheRepository cacheRepository, IEntityDescriptorFetcher entityFetcher, IPlatform platform,
            ILogger logger, IMessageBroker messageBroker, Core.Entities.Workspace workspace)
        {
            _cacheRepository = cacheRepository;
            _entityDescriptorFetcher = entityFetcher;
            _logger = logger;
            _messageBroker = messageBroker;
            _workspace = workspace;

            // 3600000 ms is one hour; each tick goes through LoadClassesAsync, so it joins any
            // fetch already running.
            System.Timers.Timer timer = new(3600000);
            timer.Elapsed += (sender, e) =>
            {
                if (_workspace.ActiveSolution == null)
                    return;

                platform.OnMainThread(() => 
                {
                    LoadClassesAsync(_workspace.ActiveSolution).FireAndForget();
                });
            };
            timer.Start();
        }

        /// <summary>
        /// Loads the external classes from cache.
        /// </summary>
        public async Task<FetchClassesResult?> LoadCacheAsync(Solution solution)
        {
            // Cleared before the await, so the list stays empty while the repository load is
            // pending.
            _entityDescriptors.Clear();
            var entries = await _cacheRepository.LoadCacheAsync(solution);

            foreach (var entry in entries)
                _entityDescriptors.Add(entry);


            return new(_converter.Convert(_entityDescriptors));
        }

        public void ClearCache()
        {
            _entityDescriptors.Clear();
            if (_cancellationTokenSource is null)
                return;

            // Cancelling makes a running fetch take its cancelled branch, which converts the list
            // just cleared, so its callers get no classes unless the list was refilled meanwhile.
            _cancellationTokenSource.Cancel();
            _cancellationTokenSource.Dispose();
            _cancellationTokenSource = null;
        }

        /// <summary>
        /// Loads the external classes asynchronously.
        /// </summary>
        public async Task<FetchClassesResult?> LoadClassesAsync(Solution solution)
        {
            _cancellationTokenSource ??= new CancellationTokenSource();

            // Starts a fetch only when none is pending; otherwise this call awaits the running
            // one.
            _loadFromDataSourceTask ??= LoadExternalClassesFromDataSourceAsync(solution, _cancellationTokenSource.Token);

            FetchClassesResult? externalClasses;
            try
            {
                externalClasses = await _loadFromDataSourceTask;
            }
            finally
            {
                // Runs even when the fetch throws, so the next call starts a fresh fetch rather
                // than awaiting a faulted task.
                _loadFromDataSourceTask = null;
            }

            // The null check covers ClearCache having already disposed and cleared the source.
            _cancellationTokenSource?.Dispose();
            _cancellationTokenSource = null;

            return externalClasses;
        }

        private async Task<FetchClassesResult?> LoadExternalClassesFromDataSourceAsync(Solution solution, CancellationToken token)
        {
            // Hands control back to the caller before fetching, so the task is stored in
            // _loadFromDataSourceTask before any fetch work runs.
            await Task.Yield();

            var progress = new Progress<double>(percent => _messageBroker.Raise(new FetchClassesProgressMessage(percent)));

            var result = await _entityDescriptorFetcher.FetchEntityDescriptorsAsync(solution.Settings, token, progress);

            // Resets the reported progress to zero once the fetch ends, whatever its outcome.
            _messageBroker.Raise(new FetchClassesProgressMessage(0));
                
            if (token.IsCancellationRequested || result is null)
            {
                _logger.Log("Could not load external classes.");
                return new(_converter.Convert(_entityDescriptors));
            }

            if (result.Exception != null)
            {
                _logger.LogException(result.Exception, $"Failed to load external classes because of a {result.Exception.GetType().Name}.");
                return new(_converter.Convert(_entityDescriptors));
            }

            // Saved before the in-memory list is replaced; if saving throws, the list keeps its
            // old entries and the exception reaches the awaiting callers.
            await _cacheRepository.SaveCacheAsync(result.EntityDescriptors, solution);

            _entityDescriptors.Clear();

            foreach (var entry in result.EntityDescriptors)
                _entityDescriptors.Add(entry);

            return new(_converter.Convert(_entityDescriptors));
        }

        /// <summary>
        /// Unlike LoadClassesAsync, this bypasses the shared task and in-memory list; a failed fetch
        /// leaves the stored cache as it is and returns its exception.
        /// </summary>
        public async Task<FetchClassesResult?> FetchClassesAsync(Solution solution, CancellationToken token, IProgress<double> progress)
        {
            var result = await _entityDescriptorFetcher.FetchEntityDescriptorsAsync(solution.Settings, token, progress);
            if (result.Exception != null)
            {
                return new(result.Exception);
            }
            await _cacheRepository.SaveCacheAsync(result.EntityDescriptors, solution);
            return new(new EntityDescriptorToExternalClassConverter().Convert(result.EntityDescriptors));
        }
    }
}
