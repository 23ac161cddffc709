/*
 * Resolves colon-separated route strings against the loaded Config into a dashboard, landing page,
 * or workflow with a view and optional tab. ImportEndpoint flattens that resolution into an
 * Endpoint of names and flags, and returns null when nothing matches. A single segment names a
 * dashboard (in dashboard mode) or a view of the given workflow. Two or more segments name a
 * workflow and view, and segments from the third on select a tab of a tab bar view.
 */
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Json;
using System;

namespace solroFen.Studio.Web.Import.WorkflowItems;

internal class RouteImporter(Config config)
{
    private Config _config = config;

    public RouteImportData? ImportRouteData(string endpoint, string workflowName, string? mode = null)
    {
        // Split always yields at least one part, so any route that gets past the single-part
        // branch has parts[1].
        var parts = endpoint.Split(':');
        // pattern 0: cockpit
        if (parts.Length == 1)
        {
            if ((mode == "dashboard") && (_config.Dashboards.FirstOrDefault(d => d.Name == parts[0]) is { } cockpit))
                return new RouteImportData() { Dashboard = cockpit };
            // we check for a view if it is not a legacy object page
            if (_config.Workflows.FirstOrDefault(w => w.Name == workflowName) is not { } theWorkflow)
                return null;
            // When no view key matches, the returned entry has a null Value, so the method returns
            // null.
            if (theWorkflow.Views.FirstOrDefault(v => v.Key == parts[0]).Value is not { } theView)
                return null;
            return new RouteImportData() { Workflow = theWorkflow, View = theView };
        }
        // pattern 1: landingpages - not for objectpages
        if ((mode == "route_to_static_page") && (parts[0] == "system"))
            if (_config.LandingPages.FirstOrDefault(l => l.Type == parts[1]) is { } landingPage)
                return new RouteImportData() { LandingPage = landingPage };
        var theMainWorkflow = _config.Workflows.FirstOrDefault(w => w.Name == parts[0]);
        if (theMainWorkflow == null)
            return null;
        // we check for a view if it is not a legacy object page
        var theMainView = theMainWorkflow.Views.FirstOrDefault(v => v.Key == parts[1]).Value;
        if (theMainView == null)
            return null;
        var result = new RouteImportData() { Workflow = theMainWorkflow, View = theMainView };
        // pattern 2: "objectName:viewName"
        if (parts.Length == 2)
            return result;
        // pattern 3: "objectName:viewName:tabName" or "objectName:viewName:form:tabName"
        if (theMainView is not Json.TabBar tabBar)
            return result;
        var tabEndpoint = ExtractTabEndpoint(endpoint);
        // Tab stays null when no child path equals the extracted endpoint.
        result.Tab = tabBar.Children.FirstOrDefault(c => c.Path == tabEndpoint);
        return result; 
    }

    internal Endpoint? ImportEndpoint(string? path, string? mode = null)
    {
        if (path == null)
            return null;
        var routeData = ImportRouteData(path, string.Empty, mode);
        if (routeData != null)
        {
            return new Endpoint
            {
                CockpitName = routeData.Dashboard?.Name,
                LandingPageName = routeData.LandingPage?.Type,
                WorkflowName = routeData.Workflow?.Name,
                ViewName = routeData.View?.Name,
                TabName = routeData.Tab?.Name,
                PointsToView = routeData.View != null,
                PointsToForm = routeData.View?.Type == "detail",
            };
        }
        // not found or using external app deeplink/request/mailinglist/ etc
        return null;
    }
    // endpoint like: work_item_creation:creation:creation:doc_step or work_item_creation:creation:creation:form:doc_step
    private string ExtractTabEndpoint(string route)
    {
        // For "a:b:c:form:t", the parts after the first two join to "c:form:t"; for "a:b:t", only
        // "t" remains, so the first part is prefixed to give "a:t".
        var parts = route.Split(':');
        if (parts.Length < 3)
            return null;

        var foundParts = parts.Skip(2).ToList(); // relative to absolute
        if (foundParts.Count == 1)
            foundParts.Insert(0, parts[0]);

        return string.Join(':', foundParts);
    }
} 
