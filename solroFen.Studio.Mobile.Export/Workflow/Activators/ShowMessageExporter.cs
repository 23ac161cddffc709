/*
 * Maps a ShowMessage node to an alert call. A literal message becomes a quoted string argument;
 * otherwise the message input port's name is passed as the argument. The result has the node's
 * slots and follow-up activator, and custom properties are added afterwards.
 */
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Json;

namespace solroFen.Studio.Mobile.Export.Workflow.Activators;

internal class ShowMessageExporter(EdgeExporter edgeExporter, PortExporter portExporter, CustomPropertyExporter customPropertyExporter)
{
    private readonly EdgeExporter _edgeExporter = edgeExporter;

    private readonly PortExporter _portExporter = portExporter;

    private readonly CustomPropertyExporter _customPropertyExporter = customPropertyExporter;

    public global::solroFen.Studio.Mobile.Json.Action Export(ShowMessage action)
    {
        var result = new global::solroFen.Studio.Mobile.Json.Action
        {
            Name = $"{action.Workflow}:{action.Name}",
            Activity = ExportActivity(action),
            FollowActivator = _edgeExporter.ExportEdge(action),
            InSlots = _portExporter.ExportInputs(action),
            OutSlots = _portExporter.ExportOutputs(action)
        };

        _customPropertyExporter.ExportCustomProperties(action, result);

        return result;
    }

    private static string ExportActivity(ShowMessage action)
    {
        if (string.IsNullOrEmpty(action.Message))
        {
            // With an empty message, the port name is inserted unquoted so the alert shows that
            // input's value.
            return "call:alert(" + action.MessageInput.Name + ");";
        }

        // Backslashes are doubled before quotes are escaped, so the backslashes added for quotes
        // are not doubled again. Example: It's becomes call:alert('It\'s');
        return "call:alert('" + action.Message.Replace("\\", "\\\\").Replace("'", "\\'") + "');";
    }
}
