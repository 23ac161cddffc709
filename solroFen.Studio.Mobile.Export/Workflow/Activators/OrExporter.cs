/*
 * Maps an Or node to a "condition:OR" action named "workflow:name". The action carries the node's
 * input and output slots and continues to the single follow-up activator exported from the node.
 */
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Export.Workflow.Activators;

internal class OrExporter(EdgeExporter edgeExporter, PortExporter portExporter)
{
    private readonly EdgeExporter _edgeExporter = edgeExporter;

    private readonly PortExporter _portExporter = portExporter;

    public global::solroFen.Studio.Mobile.Json.Action Export(Or action)
    {
        return new global::solroFen.Studio.Mobile.Json.Action
        {
            Activity = "condition:OR",
            Name = $"{action.Workflow}:{action.Name}",
            FollowActivator = _edgeExporter.ExportEdge(action),
            OutSlots = _portExporter.ExportOutputs(action),
            InSlots = _portExporter.ExportInputs(action)
        };
    }
}
