/*
 * Follows control edges and routes from an item until it reaches a real workflow item, recording
 * the display mode of every hop on the way. Routes are resolved across workflows by workflow name
 * and root item name. A list of visited hops stops the walk from looping forever.
 */
using System.Collections.Generic;
using System.Linq;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Export.Workflow;

internal class ExportLocator(Core.Entities.Workflow.Workflow[] workflows)
{
    public LocateResult LocateNextWorkflowItem(MobileWorkflowItem item)
    {
        LocateResult result = new();
        List<MobileWorkflowItem> branch = [];
        MobileWorkflowItem? nextItem;
        // A route or edge passed in is itself the first hop; any other item starts from its
        // outgoing control edge.
        if (item is Route or ControlEdge)
            nextItem = item;
        else
            nextItem = item.OutgoingControlEdge;
            
        while (nextItem is Route or ControlEdge)
        {
            // Revisiting a hop means the chain loops, so the walk stops and no item is returned.
            if (branch.Contains(nextItem))
                break;

            branch.Add(nextItem);
            switch (nextItem)
            {
                case ControlEdge controlEdge:
                    nextItem = controlEdge.EndItem;
                    result.DisplayModes.Add(controlEdge.Mode);
                    break;
                case Route route:
                {
                    // A route without an endpoint leaves nextItem on that same route, so the next
                    // pass finds it already visited and the walk ends with no item.
                    if (route.Endpoint == null) 
                        break;
                        
                    var wf = workflows.FirstOrDefault(w => w.Name == route.Endpoint.WorkflowName);
                    var it = wf?.Items.OfType<MobileRootWorkflowItem>().FirstOrDefault(i => i.Name == route.Endpoint.ItemName);
                    nextItem = it;
                    result.DisplayModes.Add(route.Mode);
                    break;
                }
            }
        }

        if (nextItem is Route or ControlEdge)
            return result;
            
        if (nextItem == null)
            return result;
            
        result.Item = nextItem;
        return result;
    }
}
