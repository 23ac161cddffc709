/*
 * Turns a SwitchOnAttributeAction node into a JSON switch action on its first input port, which
 * holds the entity. Non-default cases compare one attribute of that entity, named by the node,
 * with the case's value. Default cases get the condition "default". Each case's activator is its
 * exported edge, and custom properties are added after the action is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Json;
using Action = solroFen.Studio.Mobile.Json.Action;
using Case = solroFen.Studio.Mobile.Json.Case;

namespace solroFen.Studio.Mobile.Export.Workflow.Activators;

[Obsolete("This class is deprecated since version 2.7. It will be removed in Version 2.13.")]
internal class SwitchOnAttributeActionExporter(EdgeExporter edgeExporter, PortExporter portExporter, CustomPropertyExporter customPropertyExporter)
{
    private readonly EdgeExporter _edgeExporter = edgeExporter;

    private readonly PortExporter _portExporter = portExporter;

    private readonly CustomPropertyExporter _customPropertyExporter = customPropertyExporter;

    public Action Export(SwitchOnAttributeAction action)
    {
        // The first input is taken as the entity. Without inputs the activity is "switch:" and no
        // cases are produced.
        var entity = action.Inputs.FirstOrDefault();

        var result = new Action
        {
            Name = $"{action.Workflow}:{action.Name}",
            Activity = "switch:" + entity?.Name,
            InSlots = _portExporter.ExportInputs(action),
            OutSlots = _portExporter.ExportOutputs(action),
            Cases = ExportCases(action, entity)
        };

        _customPropertyExporter.ExportCustomProperties(action, result);

        return result;
    }
    
    private Case[] ExportCases(SwitchOnAttributeAction action, Port? entity)
    {
        if (entity == null)
        {
            return [];
        }

        var result = new List<Case>();

        foreach (var @case in action.Cases)
        {
            if (@case.IsDefault)
            {
                result.Add(new Case { Activator = _edgeExporter.ExportEdge(@case), Condition = "default" });
            }
            else
            {
                // The attribute is addressed with a dot after the port name. Example: entity
                // "order", attribute "Status" and value "Open" give "##in:order.Status##=##Open".
                result.Add(new Case { Activator = _edgeExporter.ExportEdge(@case), Condition = $"##in:{entity.Name}.{action.Attribute}##=##{@case.Value}" });
            }
        }

        return result.ToArray();
    }
}
