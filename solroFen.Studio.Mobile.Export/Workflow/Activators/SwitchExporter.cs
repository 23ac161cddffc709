/*
 * Turns a Switch node into a JSON switch action on its first input port. Each case becomes a JSON
 * case with the exported edge as its activator. A default case gets the condition "default", and
 * every other case compares the input with the case's value. Custom properties are added after the
 * action is built.
 */
using System.Collections.Generic;
using System.Linq;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Json;
using Action = solroFen.Studio.Mobile.Json.Action;
using Case = solroFen.Studio.Mobile.Json.Case;

namespace solroFen.Studio.Mobile.Export.Workflow.Activators;

internal class SwitchExporter(EdgeExporter edgeExporter, PortExporter portExporter, CustomPropertyExporter customPropertyExporter)
{
    private readonly EdgeExporter _edgeExporter = edgeExporter;

    private readonly PortExporter _portExporter = portExporter;

    private readonly CustomPropertyExporter _customPropertyExporter = customPropertyExporter;

    public Action Export(Switch action)
    {
        // Only the first input is switched on. Without inputs the activity is "switch:" and no
        // cases are produced.
        var valuePort = action.Inputs.FirstOrDefault();

        var result = new Action
        {
            Name = $"{action.Workflow}:{action.Name}",
            Activity = "switch:" + valuePort?.Name,
            InSlots = _portExporter.ExportInputs(action),
            OutSlots = _portExporter.ExportOutputs(action),
            Cases = ExportCases(action, valuePort)
        };

        _customPropertyExporter.ExportCustomProperties(action, result);

        return result;
    }

    private Case[] ExportCases(Switch action, Port? valuePort)
    {
        if (valuePort == null)
        {
            return [];
        }

        var result = new List<Case>();

        foreach (var @case in action.Cases)
        {
            if (@case.IsDefault)
            {
                // A default case gets the fixed condition "default"; its value is not used.
                result.Add(new Case { Activator = _edgeExporter.ExportEdge(@case), Condition = "default" });
            }
            else
            {
                // The value is inserted unescaped. Example: for port "mode" and value "2" the
                // condition is "##in:mode##=##2".
                result.Add(new Case { Activator = _edgeExporter.ExportEdge(@case), Condition = "##in:" + valuePort.Name + "##=##" + @case.Value });
            }
        }

        return result.ToArray();
    }
}
