/*
 * Turns a workflow If node into a JSON switch action on its first input port. Each of the node's
 * cases becomes one JSON case whose condition compares that input with True or False and whose
 * activator is the exported edge. Slots come from the shared port exporter. Custom properties are
 * applied only after the action is fully built.
 */
using System.Collections.Generic;
using System.Linq;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Json;
using Action = solroFen.Studio.Mobile.Json.Action;
using Case = solroFen.Studio.Mobile.Json.Case;

namespace solroFen.Studio.Mobile.Export.Workflow.Activators;

internal class IfExporter(EdgeExporter edgeExporter, PortExporter portExporter, CustomPropertyExporter customPropertyExporter)
{
    private readonly EdgeExporter _edgeExporter = edgeExporter;

    private readonly PortExporter _portExporter = portExporter;

    private readonly CustomPropertyExporter _customPropertyExporter = customPropertyExporter;

    public Action Export(If action)
    {
        // Only the first input serves as the condition. With no inputs the activity is just
        // "switch:" and the case list is empty.
        var condition = action.Inputs.FirstOrDefault();

        var result = new Action
        {
            Name = $"{action.Workflow}:{action.Name}",
            Activity = "switch:" + condition?.Name,
            InSlots = _portExporter.ExportInputs(action),
            OutSlots = _portExporter.ExportOutputs(action),
            Cases = ExportCases(action, condition)
        };

        _customPropertyExporter.ExportCustomProperties(action, result);

        return result;
    }

    private Case[] ExportCases(If action, Port? condition)
    {
        if (condition == null)
        {
            return [];
        }

        var result = new List<Case>();

        foreach (var @case in action.Cases)
        {
            // Any value other than exactly "true" (for example "True") becomes the False branch.
            // Example: for input "ok" and value "true" the condition is "##in:ok##=##True".
            if (@case.Value == "true")
            {
                result.Add(new Case { Condition = "##in:" + condition.Name + "##=##True", Activator = _edgeExporter.ExportEdge(@case) });
            }
            else
            {
                result.Add(new Case { Condition = "##in:" + condition.Name + "##=##False", Activator = _edgeExporter.ExportEdge(@case) });
            }
        }

        return result.ToArray();
    }
}
