/*
 * Maps a ScanCode node to a "code:onScan" action named "workflow:name". The action has the node's
 * slots and one follow-up activator, and the node's custom properties are then added by the shared
 * helper.
 */
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Json;

namespace solroFen.Studio.Mobile.Export.Workflow.Activators;

internal class ScanCodeExporter(EdgeExporter edgeExporter, PortExporter portExporter, CustomPropertyExporter customPropertyExporter)
{
    private readonly EdgeExporter _edgeExporter = edgeExporter;

    private readonly PortExporter _portExporter = portExporter;

    private readonly CustomPropertyExporter _customPropertyExporter = customPropertyExporter;

    public global::solroFen.Studio.Mobile.Json.Action Export(ScanCode action)
    {
        var result = new global::solroFen.Studio.Mobile.Json.Action
        {
            Name = $"{action.Workflow}:{action.Name}",
            Activity = "code:onScan",
            FollowActivator = _edgeExporter.ExportEdge(action),
            InSlots = _portExporter.ExportInputs(action),
            OutSlots = _portExporter.ExportOutputs(action)
        };

        // Runs after the initializer, so the helper receives the fully built action.
        _customPropertyExporter.ExportCustomProperties(action, result);

        return result;
    }
}
