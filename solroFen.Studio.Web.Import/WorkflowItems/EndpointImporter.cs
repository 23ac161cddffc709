/*
 * Resolves a route path or an action endpoint into route data and links a start item to its target
 * in the workflow. Some targets become a direct WebEdge to the view or tab: those inside the
 * current workflow, reached without custom properties and, for actions, in the default route mode.
 * Every other case inserts a Route item between the start item and the target, carrying setters,
 * mode and custom properties. A route into the same workflow gets a second edge to its destination
 * view or tab. A route elsewhere carries an Endpoint describing its dashboard, landing page,
 * workflow, view and tab.
 */
using System.Collections.Generic;
using System.Linq;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Json;
using Config = solroFen.Studio.Web.Json.Config;
using Workflow = solroFen.Studio.Core.Entities.Workflow.Workflow;

namespace solroFen.Studio.Web.Import.WorkflowItems;

internal class EndpointImporter
{
    private readonly CustomPropertyImporter _customPropertyImporter;
    private readonly ModeImporter _modeImporter;
    private readonly RouteImporter _routeImporter;
    private readonly SetterImporter _setterImporter;
    private Workflow _workflow;

    public EndpointImporter(Config config, Workflow workflow, IModeConverter modeConverter)
    {
        _workflow = workflow;
        _customPropertyImporter = new CustomPropertyImporter();
        _modeImporter = new ModeImporter(modeConverter);
        _setterImporter = new SetterImporter();
        _routeImporter = new RouteImporter(config);
    }

    internal void ImportEndpointFromPath(WorkflowItem startItem, string? path,
        Dictionary<string, object?> customProperties)
    {
        // A null path, or a path that RouteImporter cannot resolve, adds nothing.
        if (path == null) return;
        var routeImportData = _routeImporter.ImportRouteData(path, _workflow.Name);
        if (routeImportData == null) return;

        if (routeImportData.Workflow?.Name == _workflow.Name && customProperties.Count == 0)
            ImportEndpointAsEdge(startItem, routeImportData);
        else
            ImportEndpointAsRoute(startItem, routeImportData, customProperties);
    }

    internal ImportIssue[] ImportEndpointFromAction(WorkflowItem startItem, WebAction action)
    {
        if (action.Endpoint == null) return [];
        var routeImportData = _routeImporter.ImportRouteData(action.Endpoint, _workflow.Name, action.Mode);
        if (routeImportData == null) return [];
        var issues = new List<ImportIssue>();

        // Only mode null or "route" counts as default. For example, an in-workflow endpoint with
        // mode "edit" still becomes a Route so that the mode is kept.
        var isDefaultMode = action.Mode is null or "route";
        var isQuickMenu = action.Type == "quickMenu";
        // Example: Go to Dashboard and Go to Landing Page should be routes always
        if (routeImportData.Workflow?.Name == _workflow.Name && isDefaultMode && action.CustomProperties.Count == 0)
            ImportEndpointAsEdge(startItem, routeImportData, isQuickMenu);
        else
            issues.AddRange(ImportEndpointAsRoute(startItem, routeImportData, action));

        return issues.ToArray();
    }

    private void ImportEndpointAsEdge(WorkflowItem startItem, RouteImportData routeImportData,
        bool isQuickMenu = false)
    {
        // The view is searched for by name across AllItems. When it is a tab bar and the route
        // names a tab, the edge targets that tab instead. A missing view or tab drops the edge
        // without an issue.
        WorkflowItem? endItem = _workflow.AllItems.OfType<Entities.DataboundView>()
            .FirstOrDefault(v => v.Name == routeImportData.View?.Name);
        if (endItem is Entities.TabBar tb && routeImportData.Tab != null)
            endItem = tb.Tabs.FirstOrDefault(t => t.Name == routeImportData.Tab.Name);
        if (endItem == null) return;

        var workflowEdge = new WebEdge(_workflow)
        {
            StartItem = startItem,
            EndItem = endItem,
            DisplayMode = isQuickMenu ? DisplayMode.QuickMenu : DisplayMode.Modal
        };

        _workflow.Items.Add(workflowEdge);
    }

    private ImportIssue[] ImportEndpointAsRoute(WorkflowItem startItem, RouteImportData routeImportData,
        WebAction action)
    {
        var route = new Route(_workflow);
        var issues = new List<ImportIssue>();
        // A missing mode, or the dashboard and static-page modes, leave the route mode
        // unconverted. Other modes go through ModeImporter and may report issues.
        if (action.Mode is not (null or "dashboard" or "route_to_static_page"))
            issues.AddRange(_modeImporter.ImportRouteMode(route, action.Mode));

        ImportDefaultValues(action, route, routeImportData);
        // Only list start items get a handle attribute, found by name among the list binding's
        // attributes. No binding, or no match, leaves it null.
        if (startItem is Entities.List list) route.HandleAttribute = list.Binding?.Attributes.FirstOrDefault(a => a.Name == action.HandleAttribute);

        if (action.Type == "quickMenu") route.DisplayMode = DisplayMode.QuickMenu;
        _customPropertyImporter.ImportCustomProperties(route, action.CustomProperties);
        _workflow.Items.Add(route);
        _workflow.Items.Add(new WebEdge(_workflow) { StartItem = startItem, EndItem = route });

        // The route and its incoming edge are already added at this point, so an unresolved
        // in-workflow target leaves a route with no outgoing edge.
        if (routeImportData.Workflow?.Name == _workflow.Name)
            ImportRouteDestinationEdge(routeImportData, action.Mode, route);
        else
            ImportRouteEndpoint(routeImportData, route);
        return issues.ToArray();
    }

    private void ImportEndpointAsRoute(WorkflowItem startItem, RouteImportData routeImportData,
        Dictionary<string, object?> customProperties)
    {
        var route = new Route(_workflow);
        _customPropertyImporter.ImportCustomProperties(route, customProperties);
        _workflow.Items.Add(route);
        _workflow.Items.Add(new WebEdge(_workflow) { StartItem = startItem, EndItem = route });

        if (routeImportData.Workflow?.Name == _workflow.Name)
            ImportRouteDestinationEdge(routeImportData, null, route);
        else
            ImportRouteEndpoint(routeImportData, route);
    }

    private void ImportRouteDestinationEdge(RouteImportData routeImportData, string? mode, Route route)
    {
        // A tab named by the route is preferred over the view, and the view lookup runs only when
        // no tab matches.
        WorkflowItem? endItem = _workflow.AllItems.OfType<Entities.Tab>().FirstOrDefault(t => t.Name == routeImportData.Tab?.Name);
        if (endItem == null)
            endItem = _workflow.AllItems.OfType<Entities.DataboundView>().FirstOrDefault(v => v.Name == routeImportData.View?.Name);
        if (endItem == null) return;

        // When a mode is given, it names the route through Capitalize. Path-based routes pass null
        // and keep their existing name.
        if (mode != null) route.Name = mode.Capitalize();
        _workflow.Items.Add(new WebEdge(_workflow) { StartItem = route, EndItem = endItem });
    }

    private static void ImportRouteEndpoint(RouteImportData routeImportData, Route route)
    {
        // PointsToView is set whenever a view was resolved, and PointsToForm only when that view's
        // type is "detail".
        route.Endpoint = new Endpoint
        {
            CockpitName = routeImportData.Dashboard?.Name,
            LandingPageName = routeImportData.LandingPage?.Type,
            WorkflowName = routeImportData.Workflow?.Name,
            ViewName = routeImportData.View?.Name,
            TabName = routeImportData.Tab?.Name,
            PointsToView = routeImportData.View != null,
            PointsToForm = routeImportData.View?.Type == "detail"
        };
        // The name embeds Endpoint's string form, so it follows whatever Endpoint.ToString builds
        // from these fields.
        route.Name = $"Go to {route.Endpoint}";
    }

    private void ImportDefaultValues(WebAction action, Route route, RouteImportData routeImportData)
    {
        // Default values become setters only when the target is a databound view, because each
        // setter is resolved against that view's binding.
        if (routeImportData.View is not Json.DataboundView databoundView) return;

        foreach (var defaultValue in action.DefaultValues)
        {
            var newSetter = _setterImporter.ImportSetter(defaultValue, route, databoundView.Binding);
            route.Setters.Add(newSetter);
        }
    }
}
