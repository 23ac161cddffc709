/*
 * Links the input slots of exported views and actions to the output slots of actions that feed
 * them through data edges. The async method walks every mobile item in all workflows, then each
 * input and each incoming data edge that starts at a MobileAction. It asks the locator for that
 * action's successors within the destination's root and skips the edge if there are any. Otherwise
 * the instance overload finds the JSON action and the JSON destination by their "workflow:item"
 * keys and sets the matching in-slot's source. Views and Activators in the JSON workflow must
 * already hold those keys, or the edge is silently dropped.
 */
using solroFen.Studio.Core.Entities;
using System.Linq;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Entities;
using Json = solroFen.Studio.Mobile.Json;

namespace solroFen.Studio.Mobile.Export.Workflow;

internal class InSlotActivatorExporter(IWorkflowItemLocator locator)
{
    internal async Task ExportInSlotActivatorsAsync(Json.Workflow jsonWorkflow, Core.Entities.Workflow.Workflow[] workflows)
    {
        var connectedChildren = workflows
            .SelectMany(w => w.AllItems.OfType<MobileWorkflowItem>());
        
        foreach (var destination in connectedChildren)
        {
            foreach (var destinationInput in destination.Inputs)
            {
                foreach (var dataEdge in destinationInput.IncomingDataEdges)
                {
                    // Only edges that start at an action are considered; data coming from views or
                    // other item kinds never produces an activator source.
                    if (dataEdge.StartItem is MobileAction incomingAction)
                    {
                        // A new filter and cache are built for every qualifying edge; the filter
                        // keeps the successor search to items that share the destination's root.
                        var locateOptions = new LocateOptions
                        {
                            Filter = item => item.Root == destination.Root,
                            Cache = new EntityCache(workflows.SelectMany(w => w.AllItems))
                        };
                        
                        var successors = await locator.FindSuccessorsAsync(incomingAction, locateOptions);
                        
                        // An action with at least one successor in the destination's root gets no
                        // activator source for this edge.
                        if (successors.Any())
                        {
                            continue;
                        }
                        
                        ExportInSlotActivator(incomingAction, dataEdge, jsonWorkflow);
                    }
                }
            }
        }
    }
    
    private void ExportInSlotActivator(MobileAction incomingAction, DataEdge dataEdge, Json.Workflow jsonWorkflow)
    {
        // The key is built from the ToString of the workflow and the action, the same format the
        // view and activator maps are keyed with; an action missing from Activators ends the
        // method with no change.
        if (!jsonWorkflow.Activators.TryGetValue($"{incomingAction.Workflow}:{incomingAction}", out var jsonIncomingAction))
        {
            return;
        }
     
        // The destination is the root of the edge's end item, not the end item itself, so an edge
        // into a nested item wires the slot on its root.
        if (dataEdge.EndItem?.Root is not MobileWorkflowItem mobileDestination)
        {
            return;
        }
        
        var outSlot = jsonIncomingAction.OutSlots.FirstOrDefault(o => o.Name == dataEdge.StartPort?.Name);

        if (outSlot == null)
        {
            return;
        }
        
        // Views are checked before activators; once a view matches, the method returns even if no
        // in-slot name matched, so the activator map is not consulted.
        if (jsonWorkflow.Views.TryGetValue($"{mobileDestination.Workflow}:{mobileDestination}", out var jsonDestination))
        {
            var inSlot = jsonDestination.InSlots.FirstOrDefault(i => i.Name == dataEdge.EndPort?.Name);

            if (inSlot != null)
            {
                ExportInSlotActivator(inSlot, outSlot, jsonIncomingAction);
            }
            
            return;
        }

        if (jsonWorkflow.Activators.TryGetValue($"{mobileDestination.Workflow}:{mobileDestination}", out var jsonDestAction))
        {
            var inSlot = jsonDestAction.InSlots.FirstOrDefault(i => i.Name == dataEdge.EndPort?.Name);

            if (inSlot != null)
            {
                ExportInSlotActivator(inSlot, outSlot, jsonIncomingAction);
            }
        }
    }

    /// <summary>
    /// Overwrites any earlier Source on the in-slot, so when several edges reach the same slot, the
    /// last one processed wins.
    /// </summary>
    private static void ExportInSlotActivator(Json.Slot inSlot, Json.Slot outSlot, Json.Action jsonIncomingAction)
    {
        inSlot.Source = new Json.SlotSource
        {
            Type = "activator",
            Name = jsonIncomingAction.Name,
            Out = outSlot.Name
        };
    }
}
