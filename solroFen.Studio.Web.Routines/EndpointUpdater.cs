/*
 * Rewrites stored endpoints across a project when a tab or web view inside a workflow is renamed,
 * and offers the same rewrite to other callers through UpdateEndpointsAsync. A caller-supplied
 * function returns the same Endpoint instance to mean "unchanged" or a different instance to mean
 * "replace", and every pass detects change by reference comparison. The start route, menus,
 * workflows and cockpits are visited in that order. Content open in editors is edited in memory
 * and flagged modified, while matching files not open in any editor are loaded from their
 * repository, rewritten and saved back.
 */
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using Cockpit = solroFen.Studio.Web.Entities.Cockpit;
using Workspace = solroFen.Studio.Core.Entities.Workspace;

namespace solroFen.Studio.Web.Routines;

public class EndpointUpdater
{
    /// <summary>
    /// Supplies the open editors; each pass uses them both to edit open content and to exclude open
    /// files from the load-and-save path.
    /// </summary>
    private readonly Workspace _workspace;
    private readonly IWebWorkflowRepository _workflowRepository;
    private readonly IMenuRepository _menuRepository;
    private readonly ICockpitRepository _cockpitRepository;

    public EndpointUpdater(
        Workspace workspace, 
        IMessageBroker broker,
        IWebWorkflowRepository workflowRepository,
        IMenuRepository menuRepository,
        ICockpitRepository cockpitRepository)
    {
        _workspace = workspace;
        _workflowRepository = workflowRepository;
        _menuRepository = menuRepository;
        _cockpitRepository = cockpitRepository;
        // The broker is only used here and not stored; from construction on, every
        // WorkflowItemRenamedMessage is routed to the handler below.
        broker.Subscribe<WorkflowItemRenamedMessage>(WorkflowItemRenamed);
    }

    /// <summary>
    /// Returns void so it fits the subscription callback, which means the broker cannot await the
    /// rewrite or observe its completion.
    /// </summary>
    private async void WorkflowItemRenamed(WorkflowItemRenamedMessage message)
    {
        // A tab endpoint matches only on workflow name, tab bar name and old tab name together.
        // For example, renaming tab "A" to "B" in bar "Main" of workflow "Orders" turns (Orders,
        // Main, A) into (Orders, Main, B) but leaves (Orders, Main, C) untouched.
        if (message.Item is Tab tab)
        {
            // Passing the renamed item's workflow excludes the closed workflow file with that name
            // from the workflow pass.
            await UpdateEndpointsAsync(message.Item.Project, endpoint =>
            {
                if (endpoint.WorkflowName == message.Item.Workflow.Name
                    && endpoint.ViewName == tab.TabBar.Name
                    && endpoint.TabName == message.OldName)
                {
                    // A new instance is built rather than editing the old one, so the reference
                    // checks in each pass register a change.
                    return new Endpoint
                    {
                        WorkflowName = endpoint.WorkflowName,
                        ViewName = endpoint.ViewName,
                        TabName = message.Item.Name,
                        CockpitName = endpoint.CockpitName,
                        LandingPageName = endpoint.LandingPageName,
                        PointsToView = endpoint.PointsToView,
                        PointsToForm = endpoint.PointsToForm
                    };
                }

                // Returning the same instance tells every pass to leave this endpoint alone.
                return endpoint;
            }, message.Item.Workflow);
        }
        else if (message.Item is WebView)
        {
            await UpdateEndpointsAsync(message.Item.Project, endpoint =>
            {
                if (endpoint.WorkflowName == message.Item.Workflow.Name
                    && endpoint.ViewName == message.OldName)
                {
                    endpoint.ViewName = message.Item.Name;
                    // The matched endpoint has already had its ViewName set in place; a new
                    // instance is still returned so reference comparisons report a change.
                    return new Endpoint
                    {
                        WorkflowName = endpoint.WorkflowName,
                        ViewName = message.Item.Name,
                        TabName = endpoint.TabName,
                        CockpitName = endpoint.CockpitName,
                        LandingPageName = endpoint.LandingPageName,
                        PointsToView = endpoint.PointsToView,
                        PointsToForm = endpoint.PointsToForm
                    };
                }

                return endpoint;
            }, message.Item.Workflow);
        }
    }

    /// <summary>
    /// The four passes run sequentially, each awaited before the next starts. workflowToExclude
    /// only affects which closed workflow files are loaded; open editors are always processed.
    /// </summary>
    public async Task UpdateEndpointsAsync(
        Project project,
        Func<Endpoint, Endpoint> updateEndpoint,
        Workflow? workflowToExclude = null)
    {
        await UpdateProjectRoutesAsync(project, updateEndpoint);
        await UpdateMenuEndpointsAsync(project, updateEndpoint);
        await UpdateWorkflowEndpointsAsync(project, updateEndpoint, workflowToExclude);
        await UpdateCockpitEndpointsAsync(project, updateEndpoint);
    }

    private async Task UpdateProjectRoutesAsync(Project project, Func<Endpoint, Endpoint> updateEndpoint)
    {
        // Yields so the remainder runs as a continuation, since nothing else in this method is
        // awaited.
        await Task.Yield();
        // Only web projects with a start route set have one to rewrite; other projects skip this
        // pass.
        if (project is WebProject webProject && webProject.Settings.StartRoute is not null)
        {
            // Update the start route
            var originalStartRoute = webProject.Settings.StartRoute;
            var updatedStartRoute = updateEndpoint(webProject.Settings.StartRoute);
            // Update the object only if the start route was updated
            if (ReferenceEquals(originalStartRoute, updatedStartRoute) == false)
            {
                webProject.Settings.StartRoute = updatedStartRoute;
                // The observer is notified only when the route was actually replaced, and not at
                // all if no observer is attached.
                webProject.ChangeObserver?.ChangesOccurred(webProject);
            }
        }
    }

    private async Task UpdateMenuEndpointsAsync(Project project, Func<Endpoint, Endpoint> updateEndpoint)
    {
        // Updated the endpoints in the menu editors
        var menuEditors =
            _workspace.Editors
                .OfType<MenuEditor>()
                .Where(e => e.File.Project == project);
        foreach (var menuEditor in menuEditors)
        {
            bool hasChanges = false;
            // An editor whose Menu is null is treated as having no items.
            foreach (var menuItem in menuEditor.Menu?.AllItems ?? Array.Empty<MenuItem>())
            {
                if (menuItem.Action.Endpoint is not null)
                {
                    var original = menuItem.Action.Endpoint;
                    var edited = updateEndpoint(menuItem.Action.Endpoint);
                    if (ReferenceEquals(original, edited) == false)
                    {
                        menuItem.Action.Endpoint = edited;
                        hasChanges = true;
                    }
                }
            }
            // Don't mark as modified if no changes were made
            if (hasChanges)
            {
                // IsModified is set only when at least one item changed, so untouched editors stay
                // clean.
                menuEditor.IsModified = true;
            }
        }

        // Update the endpoints in the closed menu (smn) files
        var closedFiles = project.AllItems
            .OfType<FileAsset>()
            .Where(e => e.Name.EndsWith(".smn"))
            .Except(_workspace.Editors.Select(e => e.File));
        // Files ending in ".smn" (a case-sensitive match here, unlike the workflow pass) that are
        // not open in any editor are loaded one at a time.
        foreach (var closedFile in closedFiles)
        {
            var menu = await _menuRepository.LoadMenuAsync(closedFile);
            // A file that fails to load as a menu is skipped and not saved.
            if (menu is not null)
            {
                foreach (var menuItem in menu.AllItems)
                {
                    if (menuItem.Action.Endpoint is not null)
                    {
                        menuItem.Action.Endpoint = updateEndpoint(menuItem.Action.Endpoint);
                    }
                }
                // The menu is saved whether or not any endpoint changed.
                _menuRepository.SaveMenu(menu, closedFile);
            }
        }
    }

    /// <summary>
    /// Within workflows, only Route items carry endpoints.
    /// </summary>
    private async Task UpdateWorkflowEndpointsAsync(Project project, Func<Endpoint, Endpoint> updateEndpoint, Workflow? workflowToExclude = null)
    {
        // Updated the endpoints in the opened workflow editors
        var workflowEditors =
            _workspace.Editors
                .OfType<WorkflowEditor>()
                .Where(e => e.File.Project == project);
        foreach (var workflowEditor in workflowEditors)
        {
            bool hasChanges = false;
            // An editor whose Workflow is null is treated as having no routes.
            foreach (var item in workflowEditor.Workflow?.AllItems.OfType<Route>() ?? Array.Empty<Route>())
            {
                if (item.Endpoint is not null)
                {
                    var original = item.Endpoint;
                    var edited = updateEndpoint(item.Endpoint);
                    if (ReferenceEquals(original, edited) == false)
                    {
                        item.Endpoint = edited;
                        hasChanges = true;
                    }
                }
            }
            // Don't mark as modified if no changes were made
            if (hasChanges)
            {
                workflowEditor.IsModified = true;
            }
        }

        // Update the endpoints in the closed workflow (swf) files
        var closedFiles = project.AllItems
            .OfType<FileAsset>()
            .Where(e => e.Name.EndsWith(".swf", StringComparison.OrdinalIgnoreCase))
            .Except(_workspace.Editors.Select(e => e.File))
            .Where(e => e.NameWithoutExtension != workflowToExclude?.Name);
        // Besides excluding open files, any ".swf" file (case-insensitive) whose name without
        // extension equals workflowToExclude's name is skipped. When workflowToExclude is null, a
        // file is skipped only if its NameWithoutExtension is null.
        foreach (var closedFile in closedFiles)
        {
            var workflow = await _workflowRepository.LoadWorkflowAsync(closedFile);
            if (workflow is not null)
            {
                foreach (var item in workflow.AllItems.OfType<Route>())
                {
                    if (item.Endpoint is not null)
                    {
                        item.Endpoint = updateEndpoint(item.Endpoint);
                    }
                }
                // Saved unconditionally once loaded, even if no route changed.
                _workflowRepository.SaveWorkflow(workflow, closedFile);
            }
        }
    }

    private async Task UpdateCockpitEndpointsAsync(Project project, Func<Endpoint, Endpoint> updateEndpoint)
    {
        // Updated the endpoints in the opened cockpit editors
        var cockpitEditors = _workspace.Editors.OfType<CockpitEditor>().Where(e => e.File.Project == project);
        foreach (var cockpitEditor in cockpitEditors)
        {
            if (cockpitEditor.Cockpit is not null)
            {
                // The editor is marked modified only when the helper reports at least one replaced
                // endpoint.
                if (ApplyRouteActionToCockpit(cockpitEditor.Cockpit, updateEndpoint))
                {
                    cockpitEditor.IsModified = true;
                }
            }
        }

        // Update the endpoints in the closed cockpit (scp) files
        var closedFiles = project.AllItems
            .OfType<FileAsset>()
            .Where(e => e.Name.EndsWith(".scp"))
            .Except(_workspace.Editors.Select(e => e.File));
        foreach (var closedFile in closedFiles)
        {
            var cockpit = await _cockpitRepository.LoadCockpitAsync(closedFile);
            if (cockpit is not null)
            {
                // The change flag is ignored here because the cockpit is saved regardless.
                ApplyRouteActionToCockpit(cockpit, updateEndpoint);
                _cockpitRepository.SaveCockpit(cockpit, closedFile);
            }
        }
    }

    /// <summary>
    /// Returns true if the cockpit has changes.
    /// </summary>
    private bool ApplyRouteActionToCockpit(Cockpit cockpit, Func<Endpoint, Endpoint> updateEndpoint)
    {
        // One flag accumulates across all five widget kinds, so a change in any of them makes the
        // method return true.
        bool hasChanges = false;

        // Update the endpoints in charts
        foreach (var chart in cockpit.Widgets.OfType<Chart>().SelectMany(c => c.Buttons))
        {
            if (chart.Action.Endpoint is not null)
            {
                var original = chart.Action.Endpoint;
                var edited = updateEndpoint(chart.Action.Endpoint);
                if (ReferenceEquals(original, edited) == false)
                {
                    chart.Action.Endpoint = edited;
                    hasChanges = true;
                }
            }
        }

        // Update the endpoints in class charts
        foreach (var segment in cockpit.Widgets.OfType<ClassChart>().SelectMany(c => c.Segments))
        {
            if (segment.Endpoint is not null)
            {
                var original = segment.Endpoint;
                var edited = updateEndpoint(segment.Endpoint);
                if (ReferenceEquals(original, edited) == false)
                {
                    segment.Endpoint = edited;
                    hasChanges = true;
                }
            }
        }

        // Update the endpoints in numeric value charts
        foreach (var numericValueChart in cockpit.Widgets.OfType<NumericValueChart>())
        {
            if (numericValueChart.Endpoint is not null)
            {
                var original = numericValueChart.Endpoint;
                var edited = updateEndpoint(numericValueChart.Endpoint);
                if (ReferenceEquals(original, edited) == false)
                {
                    numericValueChart.Endpoint = edited;
                    hasChanges = true;
                }
            }
        }

        // Update the endpoints in donut charts
        foreach (var donutChart in cockpit.Widgets.OfType<DonutChart>())
        {
            if (donutChart.Endpoint is not null)
            {
                var original = donutChart.Endpoint;
                var edited = updateEndpoint(donutChart.Endpoint);
                if (ReferenceEquals(original, edited) == false)
                {
                    donutChart.Endpoint = edited;
                    hasChanges = true;
                }
            }
        }

        // Update the endpoints in tiles
        foreach (var tile in cockpit.Widgets.OfType<TileGroup>().SelectMany(t => t.Tiles))
        {
            if (tile.Action.Endpoint is not null)
            {
                var original = tile.Action.Endpoint;
                var edited = updateEndpoint(tile.Action.Endpoint);
                if (ReferenceEquals(original, edited) == false)
                {
                    tile.Action.Endpoint = edited;
                    hasChanges = true;
                }
            }
        }
        
        // A cockpit with no widgets, or none with endpoints, returns false.
        return hasChanges;
    }
}
