/*
 * Caches a few sample entities per external class for previews. UpdateAttributeRequirementsAsync
 * records the attribute names each class needs, flags the class and starts a load.
 * LoadPreviewAsync lets concurrent callers share a single running load task. The core fetches
 * entities for every flagged class, stores them, clears the flag and raises PreviewUpdatedMessage.
 * An hourly timer reloads for the active solution, ResetPreview drops all state and cancels, and
 * ResetEntitiesAsync empties and reflags every class before reloading.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Internal.Classes;
using solroFen.Studio.Core.Contract.Internal.Messages;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.External;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.InformationService.ClassManagement
{
    /// <summary>
    /// Per-class state: the attribute names requested so far, whether a fetch is pending, and the
    /// entities last fetched.
    /// </summary>
    class PreviewEntityMetadata
    {
        public bool ShouldUpdate { get; set; }
        /// <summary>
        /// Names are only ever appended. They are cleared only when ResetPreview empties the whole
        /// dictionary.
        /// </summary>
        public List<string> ExternalAttributeNames { get; } = new List<string>();
        public ExternalEntity[] Entities { get; set; } = Array.Empty<ExternalEntity>();
    }

    public class PreviewEntityProvider : IPreviewEntityProvider
    {
        private readonly Workspace _workspace;
        private readonly IExternalDataSource _serviceBroker;
        private readonly IMessageBroker _messageBroker;
        private readonly ILogger _logger;
        /// <summary>
        /// Used both as the fetch size and as the cap in GetPreviewEntities.
        /// </summary>
        private readonly int _numberOfEntitiesFetched = 5;
        private readonly Dictionary<string, PreviewEntityMetadata> _previewEntities = new Dictionary<string, PreviewEntityMetadata>();
        /// <summary>
        /// Holds the running load so that overlapping calls await it instead of starting another.
        /// </summary>
        private Task? _loadPreviewTask;
        private CancellationTokenSource? _cancellationTokenSource;

        public PreviewEntityProvider(Workspace workspace, IExternalDataSource serviceBroker, ILogger logger, IMessageBroker messageBroker, IPlatform platform)
        {
            _workspace = workspace;
            _serviceBroker = serviceBroker;
            _messageBroker = messageBroker;
            _logger = logger;

            // Elapsed fires off the main thread, so the reload is marshalled through the platform.
            // The core fetches only classes flagged ShouldUpdate, so a tick picks up only classes
            // still pending.
            var timer = new System.Timers.Timer(3600000); // 3600000 ms = 1 hour
            timer.Elapsed += (sender, args) =>
            {
                if (_workspace.ActiveSolution == null) return;
                platform.OnMainThread(() =>
                {
                    LoadPreviewAsync(_workspace.ActiveSolution).FireAndForget();
                });
            };
            timer.Start();
        }

        public async Task UpdateAttributeRequirementsAsync(string className, string[] attributeNames)
        {
            //prevents blocking the calling thread
            await Task.Yield();

            // The entry is created on the first request so that later calls add to the same name
            // list.
            if (!_previewEntities.ContainsKey(className)) _previewEntities[className] = new PreviewEntityMetadata();

            var metadata = _previewEntities[className];

            // Example: registered [Name], requested [Name, City], so City is missing and triggers
            // a fetch.
            var missingAttributeNames = attributeNames.Except(metadata.ExternalAttributeNames);
            if (missingAttributeNames.Any())
            {
                if (_workspace.ActiveSolution == null) return;

                // Waiting for a running load lets the new names go into a fresh load rather than
                // one that has already read its names.
                if (_loadPreviewTask != null) await LoadPreviewAsync(_workspace.ActiveSolution);

                metadata.ExternalAttributeNames.AddRange(missingAttributeNames);
                metadata.ShouldUpdate = true;

                // Not awaited, so the caller returns before the fetch finishes.
                LoadPreviewAsync(_workspace.ActiveSolution).FireAndForget();
            }
        }

        public async Task LoadPreviewAsync(Solution solution)
        {
            // Created lazily and shared by all callers while a load is running.
            if (_cancellationTokenSource == null)
            {
                _cancellationTokenSource = new CancellationTokenSource();
            }

            if (_loadPreviewTask == null)
            {
                _loadPreviewTask = LoadPreviewCoreAsync(solution, _cancellationTokenSource.Token);
            }
            await _loadPreviewTask;

            //clean up after load task has completed
            _loadPreviewTask = null;
            // Each waiter clears the shared fields after the load completes, so the next call
            // starts a new load.
            if (_cancellationTokenSource != null)
            {
                _cancellationTokenSource.Dispose();
                _cancellationTokenSource = null;
            }
        }

        private async Task LoadPreviewCoreAsync(Solution solution, CancellationToken token)
        {
            //prevents blocking the calling thread
            await Task.Yield();

            // Snapshotted with ToArray so the loop is unaffected by entries added while it awaits.
            var entitiesToUpdate = _previewEntities.Where(i => i.Value.ShouldUpdate).ToArray();

            //skip if there are no entities to update
            if (entitiesToUpdate.Length == 0) return;

            foreach (var (className, metadata) in entitiesToUpdate)
            {
                var externalAttributeNames = metadata.ExternalAttributeNames;

                var result = await _serviceBroker.FetchFirstEntitiesOfClassAsync(
                    solution.Settings, className, externalAttributeNames.ToArray(), _numberOfEntitiesFetched);

                // Entities are stored and the flag is cleared even when the result carries an
                // exception. The message is raised before the error check, so listeners hear about
                // it either way.
                metadata.Entities = result.ExternalEntities;
                metadata.ShouldUpdate = false;

                _messageBroker.Raise(new PreviewUpdatedMessage(className));

                if (result.Exception != null)
                {
                    _logger.LogException(result.Exception, $"Failed to load preview data because of a {result.Exception.GetType().Name}.");
                    // On error or cancellation, the remaining classes keep ShouldUpdate set and
                    // are fetched on the next load.
                    return;
                }

                // Cancellation is checked only between classes, after a fetch completes. The token
                // is not passed to the fetch itself.
                if (token.IsCancellationRequested)
                {
                    _logger.Log("Failed to load preview data because the operation was canceled.");
                    return; // Exit early if cancellation was requested
                }
            }
        }

        public ExternalEntity? GetPreviewEntity(string className)
        {
            return GetPreviewEntities(className, 1).FirstOrDefault();
        }

        public IEnumerable<ExternalEntity> GetPreviewEntities(string className, int quantity)
        {
            if (_previewEntities.TryGetValue(className, out var metadata))
            {
                // Example: a quantity of 10 becomes 5. A zero or negative quantity makes Take
                // return nothing.
                var adjustedQuantity = Math.Min(quantity, _numberOfEntitiesFetched);

                return metadata.Entities.Take(adjustedQuantity);
            }

            // Unknown classes yield an empty sequence rather than null.
            return Array.Empty<ExternalEntity>();
        }

        public void ResetPreview()
        {
            _previewEntities.Clear();

            // The task reference is dropped without awaiting it. A core that is still running
            // stops at its next cancellation check.
            _loadPreviewTask = null;
            if (_cancellationTokenSource != null)
            {
                _cancellationTokenSource.Cancel();
                _cancellationTokenSource.Dispose();
                _cancellationTokenSource = null;
            }
        }

        public async Task ResetEntitiesAsync(Solution solution)
        {
            // Every known class is flagged, so the awaited load refetches all of them.
            foreach (var metadata in _previewEntities.Values)
            {
                metadata.Entities = Array.Empty<ExternalEntity>();
                metadata.ShouldUpdate = true;
            }

            await LoadPreviewAsync(solution);
        }
    }
}
