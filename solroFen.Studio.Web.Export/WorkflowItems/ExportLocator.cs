/*
 * Resolves navigation across every exported workflow, which the class keeps from its constructor
 * and searches in both methods. LocatePreviousItem gathers items of a requested type that lead
 * into an item, either directly or through any Route whose endpoint targets it.
 * LocateNextWorkflowItem walks forward from an item through edges and routes until it reaches a
 * concrete web item. It returns null when the chain breaks or loops.
 */
using System.Collections.Generic;
using System.Linq;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Export.WorkflowItems;

internal class ExportLocator(Workflow[] workflows)
{
    public IEnumerable<T> LocatePreviousItem<T>(WorkflowItem item, System.Predicate<T> filter = null)
        where T : IWorkflowItem
    {
        // A null filter accepts every item.
        filter = filter ?? (_ => true);
        var result = item.IncomingItems.OfType<T>()
            .Where(i => filter(i));

        // A tab is targeted by workflow name, tab bar name as the view name, and tab name. Any
        // other item is targeted by workflow name and item name. Routes without an endpoint are
        // skipped.
        var currentItem = item is Tab tab
            ? workflows.SelectMany(w => w.AllItems).OfType<Route>().Where(r =>
                r.Endpoint != null && r.Endpoint.WorkflowName == tab.Workflow.Name &&
                r.Endpoint.ViewName == tab.TabBar.Name && r.Endpoint.TabName == tab.Name)
            : workflows.SelectMany(w => w.AllItems).OfType<Route>().Where(r =>
                r.Endpoint != null && r.Endpoint.WorkflowName == item.Workflow.Name &&
                r.Endpoint.ViewName == item.Name);
        var parent = currentItem.SelectMany(r => r.IncomingItems.OfType<T>())
            .Where(i => filter(i)).Distinct();
        // An item reached both directly and through a route appears once, and the array is built
        // eagerly.
        return result.Concat(parent).Distinct().ToArray();
    }

    public WebWorkflowItem LocateNextWorkflowItem(WebWorkflowItem item)
    {
        var result = default(WebWorkflowItem);
        List<WebWorkflowItem> visitedItems = [];
        WebWorkflowItem currentItem = item;
        // A starting item that is not a Route or WebEdge is followed from its outgoing edge. A
        // null edge skips the loop, so the result is null.
        if (!(currentItem is Route || currentItem is WebEdge))
        {
            currentItem = item.OutgoingEdge;
        }

        while (currentItem is Route || currentItem is WebEdge)
        {
            // Meeting an item a second time means the chain loops. The walk then stops on a Route
            // or WebEdge, and the switch below returns null.
            if (visitedItems.Contains(currentItem))
                break;
            visitedItems.Add(currentItem);
            if (currentItem is WebEdge edge)
            {
                currentItem = edge.EndItem as WebWorkflowItem;
                continue;
            }

            if (currentItem is not Route route)
                break;
            if (route.Endpoint == null)
                break;
            // An unknown workflow name or view name leaves currentItem null, which ends the loop
            // with a null result.
            var workflow = workflows.FirstOrDefault(w =>
                w.Name == route.Endpoint.WorkflowName);
            var view = workflow?.Items.OfType<WebView>().FirstOrDefault(i =>
                i.Name == route.Endpoint.ViewName);
            currentItem = view;

            // A route into a tab bar resolves to the bar's tab named by the endpoint. For example,
            // view "Main" with tab "Details" gives the Details tab of the Main bar.
            if (currentItem is TabBar tabBar)
                currentItem = tabBar.Tabs.FirstOrDefault(t => t.Name == route.Endpoint.TabName);
        }

        // Only a web item that is neither a Route nor a WebEdge is returned. Loops, missing
        // endpoints and unresolved names all give null.
        switch (currentItem)
        {
            case Route or WebEdge:
                return result;
            case WebWorkflowItem webItem:
                result = webItem;
                break;
            default:
                return result;
        }

        return result;
    }
}
