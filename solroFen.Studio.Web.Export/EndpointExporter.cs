/*
 * Resolves an endpoint to "Workflow:View", with an optional ":" suffix for a tab. The workflow is
 * found by name in the array given to the constructor, and the view must be a WebView inside it; a
 * missing name, workflow or view yields null. For a named tab on a TabBar, the first web edge
 * starting at that tab decides the suffix. An edge to a view adds that view's name. An edge to a
 * route adds that route's endpoint, shortened to the view name when the route stays in the same
 * workflow. For example, an edge from that tab to view Detail turns "Orders:List" into
 * "Orders:List:Detail".
 */
namespace solroFen.Studio.Web.Export;

using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;

internal class EndpointExporter
{
    private readonly Core.Entities.Workflow.Workflow[] _workflows;

    public EndpointExporter(Core.Entities.Workflow.Workflow[] workflows)
    {
        this._workflows = workflows;
    }

    internal string? ExportEndpoint(Entities.Endpoint? endpoint)
    {
        if (endpoint == null)
            return null;

        if (endpoint.WorkflowName == null || endpoint.ViewName == null)
            return null;

        var workflow = _workflows.FirstOrDefault(w => w.Name == endpoint.WorkflowName);
        if (workflow == null)
            return null;

        var view = workflow.AllItems.OfType<WorkflowItem>().FirstOrDefault(v => v.Name == endpoint.ViewName) as WebView;
        if (view == null)
            return null;

        var endpointContent = $"{endpoint.WorkflowName}:{endpoint.ViewName}";
        var tabRoute = ExportTabRoute(endpoint, view, workflow);

        // A tab that cannot be resolved never voids the endpoint; the route is returned without
        // the suffix.
        if (tabRoute == null)
            return endpointContent;

        return endpointContent + ":" + tabRoute;
    }

    private static string? ExportTabRoute(Entities.Endpoint route, WebView view, Core.Entities.Workflow.Workflow workflow)
    {
        if (route.TabName == null || view is not TabBar tabBar)
            return null;

        var tab = tabBar.Tabs.FirstOrDefault(t => t.Name == route.TabName);

        if (tab == null)
            return null;

        var edge = workflow.AllItems.OfType<WebEdge>().FirstOrDefault(t => t.StartItem == tab);

        if (edge == null)
            return null;

        if (edge.EndItem == null)
            return null;

        if (edge.EndItem is WebView webView)
        {
            return webView.Name;
        }
        else if (edge.EndItem is Entities.Route customRoute)
        {
            if (customRoute.Endpoint?.WorkflowName == null || customRoute.Endpoint?.ViewName == null)
            {
                return null;
            }

            if (route.WorkflowName == customRoute.Endpoint.WorkflowName)
            {
                return customRoute.Endpoint.ViewName;
            }
            return $"{customRoute.Endpoint.WorkflowName}:{customRoute.Endpoint.ViewName}";
        }

        return null;
    }
}
