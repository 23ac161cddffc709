/*
 * Resolves where an item's outgoing control flow leads and returns the name the JSON uses for that
 * target. An action target is named directly by workflow and item. A view target gets a generated
 * activator, stored in the JSON workflow's Activators under the edge's name, whose display mode
 * comes from the last hop.
 */
using System.Linq;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Json;

namespace solroFen.Studio.Mobile.Export.Workflow;

internal class EdgeExporter(Json.Workflow jsonWorkflow, ExportLocator locator)
{
    public string? ExportEdge(MobileWorkflowItem item)
    {
        var result = locator.LocateNextWorkflowItem(item);

        if (result.Item is MobileAction)
        {
            return $"{result.Item.Workflow}:{result.Item}";
        } else if (result.Item is MobileView)
        {
            var action = ExportViewActivator(item, result);
            // Null here means no activator could be made, either because there is no outgoing edge
            // or because the view was not resolved.
            return action == null ? null : action.Name ?? "";
        }

        return null;
    }

    private Json.Action? ExportViewActivator(MobileWorkflowItem item, LocateResult result)
    {
        if (item.OutgoingControlEdge == null)
            return null;  
            
        if (result.Item == null)
            return null;
            
        var action = new Json.Action
        {
            Name = $"{item.OutgoingControlEdge.Workflow}:{item.OutgoingControlEdge}",
            Activity = $"view:{result.Item.Workflow}:{result.Item}",
            DisplayMode = ExportDisplayMode(result)
        };
            
        // Overwrites any activator already stored under the same edge name.
        jsonWorkflow.Activators[action.Name] = action;
        return action;
    }

    private string ExportDisplayMode(LocateResult result)
    {
        var last = result.DisplayModes.LastOrDefault();
        // Falls back to 'detail' when no mode was recorded or the mode is not listed.
        return last switch
        {
            DisplayMode.Master => "master",
            DisplayMode.Detail => "detail",
            DisplayMode.FullView => "full",
            DisplayMode.Modal => "modal",
            _ => "detail"
        };
    }
}
