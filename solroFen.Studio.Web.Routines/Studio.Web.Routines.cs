/*
 * Keeps cockpit teaser images and project endpoints in step with image, workflow (.swf) and
 * cockpit (.scp) files that are renamed, moved or removed, and registers the web routine services.
 * Broker messages reach the component's handlers, which filter by file kind and hand the work to
 * TeaserUpdater or EndpointUpdater. ViewLocator turns an endpoint (workflow name, view name,
 * optional tab name) into a workflow item, using an open editor's workflow before loading from the
 * project's file. ValidationContextViewLocator searches an EntityCache first, falls back to
 * ViewLocator and adds what it finds to that cache. Both locators walk route chains with a visited
 * list so that cycles end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Routines.Managers;

namespace solroFen.Studio.Web.Routines
{
    /// <summary>
    /// The message handlers use the two updater fields, so they rely on Initialize having stored
    /// them.
    /// </summary>
    public class RoutinesComponent : IComponent, IServiceContributor
    {
        private EndpointUpdater _routeUpdater;
        private TeaserUpdater _teaserUpdater;

        /// <summary>
        /// The component's name is its namespace, or an empty string when the type has no
        /// namespace.
        /// </summary>
        public string Name => typeof(RoutinesComponent).Namespace ?? string.Empty;

        public void Initialize(IMessageBroker broker, EndpointUpdater routeUpdater, TeaserUpdater teaserUpdater)
        {
            broker.Subscribe<SolutionItemRenamedMessage>(SolutionItemRenamed);
            broker.Subscribe<SolutionItemMovedMessage>(SolutionItemMoved);
            broker.Subscribe<SolutionItemRemovedMessage>(SolutionItemRemoved);

            _routeUpdater = routeUpdater;
            _teaserUpdater = teaserUpdater;
        }

        /// <summary>
        /// A move only matters for files listed in the project's ImageFiles; the old Id is passed
        /// so cockpits that still point at it are given the file's current Id.
        /// </summary>
        private async void SolutionItemMoved(SolutionItemMovedMessage message)
        {
            if (!(message.SolutionItem is FileAsset file))
            {
                return;
            }

            if (!file.Project.ImageFiles.Contains(file))
            {
                return;
            }

            await _teaserUpdater.UpdateTeasersAsync(file, message.OldId);
        }

        /// <summary>
        /// The image check and the extension checks run one after the other, so any image rename
        /// updates teasers whether or not an endpoint branch runs afterwards.
        /// </summary>
        private async void SolutionItemRenamed(SolutionItemRenamedMessage message)
        {
            var solutionItem = message.SolutionItem;

            if (!(solutionItem is FileAsset file))
            {
                return;
            }

            if (file.Project.ImageFiles.Contains(file))
            {
                await _teaserUpdater.UpdateTeasersAsync(file, message.OldId);
            }

            if (file.Name.EndsWith(".swf", StringComparison.OrdinalIgnoreCase))
            {
                // An endpoint matches only when its WorkflowName equals message.OldName exactly; a
                // match becomes a new Endpoint with every other property copied and the new name
                // without extension, and a non-match is returned as the same instance.
                Endpoint UpdateRoute(Endpoint endpoint)
                {
                    if (endpoint.WorkflowName == message.OldName)
                    {
                        return new Endpoint { WorkflowName = file.NameWithoutExtension, ViewName = endpoint.ViewName, TabName = endpoint.TabName, LandingPageName = endpoint.LandingPageName, CockpitName = endpoint.CockpitName, PointsToView = endpoint.PointsToView, PointsToForm = endpoint.PointsToForm };
                    }
                    return endpoint;
                }

                // The mapping is handed to the endpoint updater together with the renamed file's
                // project.
                await _routeUpdater.UpdateEndpointsAsync(file.Project, UpdateRoute);
            }
            else if (file.Name.EndsWith(".scp", StringComparison.OrdinalIgnoreCase))
            {
                // Same pattern as the workflow case, but the match is on CockpitName and only
                // CockpitName is replaced.
                Endpoint UpdateRoute(Endpoint endpoint)
                {
                    if (endpoint.CockpitName == message.OldName)
                    {
                        return new Endpoint { WorkflowName = endpoint.WorkflowName, ViewName = endpoint.ViewName, TabName = endpoint.TabName, LandingPageName = endpoint.LandingPageName, CockpitName = file.NameWithoutExtension, PointsToView = endpoint.PointsToView, PointsToForm = endpoint.PointsToForm };
                    }
                    return endpoint;
                }

                await _routeUpdater.UpdateEndpointsAsync(file.Project, UpdateRoute);
            }
        }

        /// <summary>
        /// Only removal of a project image file triggers teaser cleanup; other removals are
        /// ignored.
        /// </summary>
        private async void SolutionItemRemoved(SolutionItemRemovedMessage message)
        {
            if (!(message.SolutionItem is FileAsset file))
            {
                return;
            }

            if (!file.Project.ImageFiles.Contains(file))
            {
                return;
            }

            await _teaserUpdater.RemoveTeaserImageAsync(file);
        }

        /// <summary>
        /// Most entries map a contract interface to its implementation; EndpointUpdater and
        /// ColorAttributeConverter are registered under their own type.
        /// </summary>
        public void RegisterServices(IServiceRegistry registry)
        {
            registry.RegisterService<IProjectCreator, CreateProjectRoutine>();
            registry.RegisterService<IMenuItemManager, MenuItemManager>();
            registry.RegisterService<ICockpitItemManager, CockpitItemManager>();
            registry.RegisterService<IClassListener, ClassListener>();
            registry.RegisterService<IAttributeListener, AttributeListener>();
            registry.RegisterService<IFileCreator, CreateFileRoutine>();
            registry.RegisterService<ILandingPageManager, LandingPageManager>();
            registry.RegisterService<EndpointUpdater>();
            registry.RegisterService<IBindingChanger, ChangeBindingRoutine>();
            registry.RegisterService<IDefaultValueManager, DefaultValueManager>();
            registry.RegisterService<IWebWorkflowItemManager, WebWorkflowItemManager>();
            registry.RegisterService<IViewLocator, ViewLocator>();
            registry.RegisterService<IValidationContextViewLocator, ValidationContextViewLocator>();
            registry.RegisterService<IRecurrenceViewManager, RecurrenceViewManager>();
            registry.RegisterService<ISchedulerViewManager, SchedulerViewManager>();
            registry.RegisterService<ITimelineViewManager, TimelineViewManager>();
            registry.RegisterService<IMatrixViewManager, MatrixViewManager>();
            registry.RegisterService<IGanttViewManager, GanttViewManager>();
            registry.RegisterService<IKanbanViewManager, KanbanViewManager>();
            registry.RegisterService<IButtonManager, ButtonManager>();
            registry.RegisterService<IWizardManager, WizardManager>();
            registry.RegisterService<ITabBarManager, TabBarManager>();
            registry.RegisterService<IFormManager, FormManager>();
            registry.RegisterService<ITitleElementManager, TitleElementManager>();
            registry.RegisterService<IListManager, ListManager>();
            registry.RegisterService<IContextMenuManager, ContextMenuManager>();
            registry.RegisterService<IActionViewManager, ActionViewManager>();
            registry.RegisterService<IRouteManager, RouteManager>();
            registry.RegisterService<IWebEdgeManager, WebEdgeManager>();
            registry.RegisterService<ColorAttributeConverter>();
        }
    }

    /// <summary>
    /// Rewrites or clears teaser image references in every cockpit file of the active solution.
    /// </summary>
    public class TeaserUpdater
    {
        private readonly ICockpitRepository _cockpitRepository;
        private readonly Workspace _workspace;

        public TeaserUpdater(ICockpitRepository cockpitRepository, Workspace workspace)
        {
            _cockpitRepository = cockpitRepository;
            _workspace = workspace;
        }

        /// <summary>
        /// With no active solution nothing happens. Every .scp asset across the whole solution, not
        /// only the file's project, is visited one at a time, and the repository is asked to
        /// replace oldId with file.Id in that cockpit.
        /// </summary>
        public async Task UpdateTeasersAsync(FileAsset file, string oldId)
        {
            if (_workspace.ActiveSolution == null)
            {
                return;
            }

            foreach (var c in _workspace.ActiveSolution.AllItems.OfType<FileAsset>().Where(f => f.Name.EndsWith(".scp", StringComparison.OrdinalIgnoreCase)))
            {
                await _cockpitRepository.UpdateCockpitTeaserImageAsync(c, oldId, file.Id);
            }
        }

        /// <summary>
        /// For each cockpit file the stored reference to file.Id is removed first. If an editor has
        /// that cockpit open and its cockpit has a teaser, the in-memory teaser image is also set
        /// to null, so the open editor's model changes as well as the stored file.
        /// </summary>
        public async Task RemoveTeaserImageAsync(FileAsset file)
        {
            if (_workspace.ActiveSolution == null)
            {
                return;
            }

            foreach (var cockpitFile in _workspace.ActiveSolution.AllItems.OfType<FileAsset>().Where(f => f.Name.EndsWith(".scp", StringComparison.OrdinalIgnoreCase)))
            {
                await _cockpitRepository.RemoveCockpitTeaserImageAsync(cockpitFile, file.Id);
                if (_workspace.Editors.FirstOrDefault(e => e.File == cockpitFile) is CockpitEditor c && c.Cockpit?.Teaser != null)
                {
                    c.Cockpit.Teaser.Image = null;
                }
            }
        }
    }

    /// <summary>
    /// Resolves endpoints against an EntityCache and records in that cache the items and workflows
    /// it visits.
    /// </summary>
    internal class ValidationContextViewLocator : IValidationContextViewLocator
    {
        private readonly IViewLocator _viewLocator;

        public ValidationContextViewLocator(IViewLocator viewLocator)
        {
            _viewLocator = viewLocator;
        }

        /// <summary>
        /// A blank or whitespace ViewName yields null at once. The cache is searched first;
        /// ViewLocator is consulted only when no matching view is cached. If a cached view is found
        /// but the requested tab is missing, the result is null and the cache miss path is not
        /// tried.
        /// </summary>
        public async Task<WorkflowItem?> LocateItemAsync(Endpoint endpoint, EntityCache context, Project project)
        {
            if (string.IsNullOrWhiteSpace(endpoint.ViewName))
            {
                return null;
            }

            // For WorkflowName "A" and ViewName "V", a cached WebView named "V" whose workflow is
            // named "A" is taken; failing that, a cached workflow named "A" is searched for an
            // item "V".
            var view = context.Entities.OfType<WebView>().FirstOrDefault(v => v.Workflow.Name == endpoint.WorkflowName && v.Name == endpoint.ViewName);
            if (view == null)
            {
                var workflow = context.Entities.OfType<global::solroFen.Studio.Core.Entities.Workflow.Workflow>().FirstOrDefault(w => w.Name == endpoint.WorkflowName);
                if (workflow != null)
                {
                    view = workflow.Items.OfType<WebView>().FirstOrDefault(v => v.Name == endpoint.ViewName);
                }
            }

            if (view != null)
            {
                if (string.IsNullOrWhiteSpace(endpoint.TabName))
                {
                    return view;
                }

                // A tab was requested but the view has no tabs, so the endpoint cannot resolve.
                if (!(view is TabBar tabBar))
                {
                    return null;
                }

                return tabBar.Tabs.FirstOrDefault(t => t.Name == endpoint.TabName);
            }

            // On a cache miss the item and its workflow are both added, so the next lookup for the
            // same endpoint is served from the cache.
            var workflowItem = await _viewLocator.ResolveEndpointAsync(endpoint, project);
            if (workflowItem != null)
            {
                context.Entities.Add(workflowItem);
                context.Entities.Add(workflowItem.Workflow);

                return workflowItem;
            }

            return null;
        }

        /// <summary>
        /// With no filter every non-route item is accepted; a fresh visited list is created for
        /// each call.
        /// </summary>
        public async Task<WorkflowItem?> FindSubsequentWorkflowItemAsync(WorkflowItem workflowItem, EntityCache context, Predicate<WorkflowItem>? filter = null)
        {
            filter ??= _ => true;
            return await FindSubsequentWorkflowItemCoreAsync(workflowItem, context, filter, []);
        }

        /// <summary>
        /// The visited list ends cycles: for X→Y→X with the filter rejecting both, the walk goes X,
        /// Y, then meets X again and returns null.
        /// </summary>
        private async Task<WorkflowItem?> FindSubsequentWorkflowItemCoreAsync(WorkflowItem item, EntityCache context, Predicate<WorkflowItem> filter, List<WorkflowItem> visited)
        {
            if (visited.Contains(item))
            {
                return null;
            }

            visited.Add(item);

            // Each walked item and its workflow are put in the cache so later LocateItemAsync
            // calls can find them without going back to ViewLocator.
            if (!context.Entities.Contains(item))
            {
                context.Entities.Add(item);
            }

            if (!context.Entities.Contains(item.Workflow))
            {
                context.Entities.Add(item.Workflow);
            }

            // Only the first outgoing edge is followed. A Route with an Endpoint replaces that
            // target with whatever the endpoint resolves to, which can lie in another workflow.
            var nextItem = item.OutgoingEdges.FirstOrDefault()?.EndItem;
            if (item is Route route && route.Endpoint != null)
            {
                nextItem = await LocateItemAsync(route.Endpoint, context, route.Project);
            }

            if (nextItem == null)
            {
                return null;
            }

            // Routes are never returned, and non-route items the filter rejects are not either; in
            // both cases the walk continues from that item.
            if (!(nextItem is Route) && filter(nextItem))
            {
                return nextItem;
            }

            return await FindSubsequentWorkflowItemCoreAsync(nextItem, context, filter, visited);
        }
    }

    /// <summary>
    /// Resolves endpoints from open editors and project files, without any cache.
    /// </summary>
    internal class ViewLocator : IViewLocator
    {
        private readonly Workspace _workspace;
        private readonly IWebWorkflowRepository _repository;

        public ViewLocator(Workspace workspace, IWebWorkflowRepository repository)
        {
            _workspace = workspace;
            _repository = repository;
        }

        /// <summary>
        /// An empty WorkflowName yields null. An open editor anywhere in the workspace is searched
        /// first and its workflow instance is used; otherwise the first matching file in the given
        /// project is loaded through the repository. ViewName is not checked before lookup, so it
        /// must equal a WebView's Name exactly.
        /// </summary>
        public async Task<WorkflowItem?> ResolveEndpointAsync(Endpoint endpoint, Project project)
        {
            if (string.IsNullOrEmpty(endpoint.WorkflowName))
            {
                return null;
            }

            var workflow = _workspace.Editors.OfType<WorkflowEditor>().FirstOrDefault(e => IsMatchingWorkflowFile(e.File, endpoint.WorkflowName))?.Workflow;
            if (workflow == null)
            {
                var file = project.AllItems.OfType<FileAsset>().FirstOrDefault(f => IsMatchingWorkflowFile(f, endpoint.WorkflowName));
                if (file == null)
                {
                    return null;
                }

                workflow = await _repository.LoadWorkflowAsync(file);
            }

            if (workflow == null)
            {
                return null;
            }

            var view = workflow.Items.OfType<WebView>().FirstOrDefault(v => v.Name == endpoint.ViewName);
            if (view == null)
            {
                return null;
            }

            if (string.IsNullOrEmpty(endpoint.TabName))
            {
                return view;
            }

            // A tab was requested from a view that has no tabs, so there is nothing to return.
            if (!(view is TabBar tabBar))
            {
                return null;
            }

            return tabBar.Tabs.FirstOrDefault(t => t.Name == endpoint.TabName);
        }

        public async Task<WorkflowItem?> FindSubsequentWorkflowItemAsync(WorkflowItem item, Predicate<WorkflowItem>? filter = null)
        {
            filter ??= _ => true;
            return await FindSubsequentWorkflowItemCoreAsync(item, filter, []);
        }

        /// <summary>
        /// Same walk as the cache-based version, but nothing is cached, and a WebEdge item moves
        /// straight to its own EndItem instead of its first outgoing edge.
        /// </summary>
        private async Task<WorkflowItem?> FindSubsequentWorkflowItemCoreAsync(WorkflowItem item, Predicate<WorkflowItem> filter, List<WorkflowItem> visited)
        {
            if (visited.Contains(item))
            {
                return null;
            }

            visited.Add(item);

            var nextItem = item.OutgoingEdges.FirstOrDefault()?.EndItem;
            if (item is WebEdge edge)
            {
                nextItem = edge.EndItem;
            }
            else if (item is Route route && route.Endpoint != null)
            {
                nextItem = await ResolveEndpointAsync(route.Endpoint, route.Project);
            }

            if (nextItem == null)
            {
                return null;
            }

            if (!(nextItem is Route) && filter(nextItem))
            {
                return nextItem;
            }

            return await FindSubsequentWorkflowItemCoreAsync(nextItem, filter, visited);
        }

        /// <summary>
        /// The extension test is made on the asset's Id and the name test on NameWithoutExtension:
        /// an asset whose Id ends in ".SWF" (case ignored) and whose name without extension is
        /// "Orders" matches "Orders"; an ".scp" asset of that name does not.
        /// </summary>
        private bool IsMatchingWorkflowFile(FileAsset? file, string workflowName)
        {
            var fileIsWorkflow = file!.Id.EndsWith(".swf", StringComparison.OrdinalIgnoreCase);
            var fileMatchesWorkflowName = file.NameWithoutExtension == workflowName;
            return fileIsWorkflow && fileMatchesWorkflowName;
        }
    }
}
