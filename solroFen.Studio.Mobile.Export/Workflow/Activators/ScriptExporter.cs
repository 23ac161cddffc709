/*
 * Maps a Script node to an action whose activity is "call:" followed by the node's code text. It
 * has the node's slots and follow-up activator, and custom properties are added afterwards.
 */
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Json;

namespace solroFen.Studio.Mobile.Export.Workflow.Activators;

internal class ScriptExporter(EdgeExporter edgeExporter, PortExporter portExporter, CustomPropertyExporter customPropertyExporter)
{
    private readonly EdgeExporter _edgeExporter = edgeExporter;

    private readonly PortExporter _portExporter = portExporter;

    private readonly CustomPropertyExporter _customPropertyExporter = customPropertyExporter;

    public global::solroFen.Studio.Mobile.Json.Action Export(Script action)
    {
        var result = new global::solroFen.Studio.Mobile.Json.Action
        {
            Name = $"{action.Workflow}:{action.Name}",
            Activity = "call:" + action.Code,
            FollowActivator = _edgeExporter.ExportEdge(action),
            InSlots = _portExporter.ExportInputs(action),
            OutSlots = _portExporter.ExportOutputs(action)
        };

        _customPropertyExporter.ExportCustomProperties(action, result);

        return result;
    }
}
