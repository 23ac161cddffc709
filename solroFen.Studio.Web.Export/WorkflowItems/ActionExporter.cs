/*
 * Turns links in a workflow graph into JSON web actions and endpoint strings. Callers pass a
 * WebEdge to ExportActionFromEdge, which dispatches on the type of the edge's end item: action
 * views, views, tabs and routes each produce their own WebAction shape, and anything else yields
 * null. Endpoints are "workflow:view" strings. Tab endpoints append the target of the tab's
 * outgoing edge. Route endpoints are looked up in the workflow array given at construction, and
 * otherwise found by following the route's outgoing edge.
 */
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Json;
using Route = solroFen.Studio.Web.Entities.Route;
using Workflow = solroFen.Studio.Core.Entities.Workflow.Workflow;
using Tab = solroFen.Studio.Web.Entities.Tab;
using TabBar = solroFen.Studio.Web.Entities.TabBar;
using Form = solroFen.Studio.Web.Entities.Form;
using DataboundView = solroFen.Studio.Web.Entities.DataboundView;

namespace solroFen.Studio.Web.Export.WorkflowItems;

internal class ActionExporter
{
    /// <summary>
    /// All workflows, searched by name when a route's Endpoint names a target; a name that is not
    /// found makes that endpoint resolve to null.
    /// </summary>
    private readonly Workflow[] _workflows;
    private readonly IModeConverter _modeConverter;
    private readonly CustomPropertyExporter _customPropertyExporter;
    private readonly SetterExporter _setterExporter = new SetterExporter();

    public ActionExporter(Workflow[] workflows, IModeConverter modeConverter, CustomPropertyExporter customPropertyExporter)
    {
        _workflows = workflows;
        _modeConverter = modeConverter;
        _customPropertyExporter = customPropertyExporter;
    }

    internal WebAction? ExportActionFromEdge(WebEdge edge)
    {
        if (edge.EndItem is ActionView action)
        {
            return ExportActionFromActionView(action);
        }

        if (edge.EndItem is WebView view)
        {
            // A Form shown as a popover becomes a quickMenu action. Every other view, including a
            // Form in another display mode, becomes a plain route; for example, view Edit in
            // workflow Orders gives endpoint "Orders:Edit".
            if (view is Form && edge.DisplayMode == DisplayMode.Popover)
            {
                return new WebAction
                {
                    Type = "quickMenu",
                    Mode = "route",
                    Endpoint = ExportEndpointToView(view.Workflow.Name, view.Name)
                };
            }

            return new WebAction
            {
                Type = "route",
                Mode = "route",
                Endpoint = ExportEndpointToView(view.Workflow.Name, view.Name)
            };
        }

        if (edge.EndItem is Tab tab)
        {
            return new WebAction
            {
                Type = "route",
                Mode = "route",
                Endpoint = ExportEndpointToTab(tab)
            };
        }

        if (edge.EndItem is Route route)
        {
            return ExportActionFromRoute(route);
        }

        // Any other end item produces no action.
        return null;
    }

    private WebAction ExportActionFromActionView(ActionView action)
    {
        WebAction webAction;

        // Internal mode becomes a "url" action that carries Address and has no Mode. The two
        // formula modes carry ClassFormula as Function, and all remaining modes get only a
        // converted Mode.
        if (action.ActionMode == ActionMode.Internal)
        {
            webAction = new WebAction
            {
                Type = "url",
                Endpoint = action.Address
            };
        }
        else if (action.ActionMode is ActionMode.InternalFormula or ActionMode.JsonScreenFormula)
        {
            webAction = new WebAction
            {
                Type = "internal",
                Mode = _modeConverter.ConvertActionMode(action.ActionMode),
                Function = action.ClassFormula
            };
        }
        else
        {
            webAction = new WebAction
            {
                Type = "internal",
                Mode = _modeConverter.ConvertActionMode(action.ActionMode)
            };
        }

        webAction.CustomProperties = _customPropertyExporter.ExportCustomProperties(action, webAction);

        return webAction;
    }

    private WebAction ExportActionFromRoute(Route route)
    {
        // The cockpit name is checked before the landing page name, so a route with both set
        // exports as a dashboard action.
        if (route.Endpoint?.CockpitName != null)
        {
            return ExportRouteToDashBoardAction(route, route.Endpoint.CockpitName);
        }

        if (route.Endpoint?.LandingPageName != null)
        {
            return ExportRouteToStaticPageAction(route, route.Endpoint.LandingPageName);
        }

        WebAction webAction;

        // A null Endpoint counts as not pointing to a form, so only a resolved form endpoint shown
        // as a popover becomes a quickMenu.
        if ((route.Endpoint?.PointsToForm ?? false) && route.DisplayMode == DisplayMode.Popover)
        {
            webAction = new WebAction
            {
                Type = "quickMenu",
                Mode = "route",
                Endpoint = ExportEndpointFromRoute(route)
            };
        }
        else
        {
            webAction = new WebAction
            {
                Type = "route",
                Mode = _modeConverter.ConvertRouteMode(route.RouteMode),
                Endpoint = ExportEndpointFromRoute(route)
            };
        }

        // This runs after the action is built, so Handle mode clears Type even on a quickMenu
        // action.
        AddModeDependentProperties(route, webAction);

        webAction.CustomProperties = _customPropertyExporter.ExportCustomProperties(route, webAction);

        return webAction;
    }

    private WebAction ExportRouteToDashBoardAction(Route route, string cockpitName)
    {
        var webAction = new WebAction
        {
            Type = "route",
            Mode = "dashboard",
            Endpoint = cockpitName
        };

        webAction.CustomProperties = _customPropertyExporter.ExportCustomProperties(route, webAction);

        return webAction;
    }

    private WebAction ExportRouteToStaticPageAction(Route route, string landingPageName)
    {
        // The endpoint is prefixed with "system:"; for example, landing page Home gives
        // "system:Home".
        var webAction = new WebAction
        {
            Type = "route",
            Mode = "route_to_static_page",
            Endpoint = "system:" + landingPageName
        };

        webAction.CustomProperties = _customPropertyExporter.ExportCustomProperties(route, webAction);

        return webAction;
    }

    private string? ExportEndpointFromRoute(Route route)
    {
        var endpoint = ExportEndpoint(route.Endpoint);

        // When Route.Endpoint cannot be resolved, the first edge that starts at the route decides.
        // A view gives "workflow:view", and a tab is followed one more edge onward. With no edge
        // or any other end item, the result stays null.
        if (endpoint is null)
        {
            var edge = route.Workflow.AllItems.OfType<WebEdge>().FirstOrDefault(t => t.StartItem == route);

            if (edge?.EndItem is WebView webView)
            {
                endpoint = ExportEndpointToView(edge.Workflow.Name, webView.Name);
            }
            else if (edge?.EndItem is Tab tab)
            {
                var tabEdge = route.Workflow.AllItems.OfType<WebEdge>().FirstOrDefault(t => t.StartItem == tab);

                if (tabEdge is null)
                {
                    return null;
                }

                endpoint = ExportEndpointFromEdge(tabEdge);
            }
        }

        return endpoint;
    }

    private void AddModeDependentProperties(Route route, WebAction jsonAction)
    {
        // The change-route modes copy each setter into DefaultValues. Handle drops Type and
        // exports HandleAttribute as text. Other modes add nothing.
        if (route.RouteMode is RouteMode.ChangeRouteCurrent or RouteMode.ChangeRouteNew)
        {
            foreach (var setter in route.Setters)
            {
                jsonAction.DefaultValues.Add(_setterExporter.ExportDefaultValue(setter));
            }
        }
        else if (route.RouteMode == RouteMode.Handle)
        {
            jsonAction.Type = null;
            jsonAction.HandleAttribute = route.HandleAttribute?.ToString();
        }
    }

    private string? ExportEndpoint(Endpoint route)
    {
        if (route is null)
        {
            return null;
        }

        // Both WorkflowName and ViewName are required; a missing TabName only means that no tab
        // part is appended.
        if (route.WorkflowName is null || route.ViewName is null)
        {
            return null;
        }

        var workflow = _workflows.FirstOrDefault(w => w.Name == route.WorkflowName);

        if (workflow is null)
        {
            return null;
        }

        // Only DataboundView items are matched, and if names repeat the first match wins.
        var view = workflow.AllItems.OfType<DataboundView>().FirstOrDefault(v => v.Name == route.ViewName);

        if (view is null)
        {
            return null;
        }
        var viewEndpoint = ExportEndpointToView(route.WorkflowName, view.Name);

        // A TabName on a view that is not a TabBar, or a TabName that matches no tab, falls back
        // to the plain view endpoint.
        if (route.TabName is null || view is not TabBar tabBar)
        {
            return viewEndpoint;
        }

        var tab = tabBar.Tabs.FirstOrDefault(t => t.Name == route.TabName);

        if (tab is null)
        {
            return viewEndpoint;
        }

        return ExportEndpointToTab(tab);
    }

    private string? ExportEndpointToTab(Tab tab)
    {
        // A tab whose parent is not a TabBar has no endpoint.
        if (tab.Parent is not TabBar parent)
        {
            return null;
        }

        var endpoint = ExportEndpointToView(tab.Workflow.Name, parent.Name);
        var edge = tab.Workflow.AllItems.OfType<WebEdge>().FirstOrDefault(t => t.StartItem == tab);

        if (edge is null)
        {
            return endpoint;
        }

        var endEndpoint = ExportEndpointFromEdge(edge);

        if (endEndpoint is null)
        {
            return endpoint;
        }

        // The tab's own workflow prefix is stripped from the target. For example, a tab in Orders
        // under TabBar Main whose edge leads to view Details in Orders gives "Orders:Details",
        // which becomes "Orders:Main:Details". A target in another workflow keeps its prefix.
        var startOfEnd = tab.Workflow.Name + ":";

        if (endEndpoint.StartsWith(startOfEnd))
        {
            endEndpoint = endEndpoint[startOfEnd.Length..endEndpoint.Length];
        }

        return endpoint + ":" + endEndpoint;
    }

    internal string? ExportEndpointFromEdge(WebEdge edge)
    {
        if (edge.EndItem is WebView webView)
        {
            return ExportEndpointToView(edge.Workflow.Name, webView.Name);
        }

        if (edge.EndItem is not Route route)
        {
            return null;
        }

        // If either the workflow name or the view name of the route's endpoint is missing, there
        // is no endpoint.
        if (route.Endpoint?.WorkflowName is null || route.Endpoint?.ViewName is null)
        {
            return null;
        }

        // A target in the edge's own workflow returns the bare view name, unlike the other
        // branches; for example, a route inside Orders that targets Orders/Details gives
        // "Details".
        if (edge.Workflow.Name == route.Endpoint.WorkflowName)
        {
            return route.Endpoint.ViewName;
        }

        return ExportEndpointToView(route.Endpoint.WorkflowName, route.Endpoint.ViewName);
    }

    private string ExportEndpointToView(string workflowName, string viewName)
    {
        return $"{workflowName}:{viewName}";
    }
}
