/*
 * Maps contains-item workflow actions to and from their data records by copying id, name, position
 * and size only. No custom properties are read or written for this action, so any present on the
 * entity are not stored.
 */
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.FileStorage.Parsing;

internal class ContainsItemParser
{
    internal ContainsItem LoadAction(ContainsItemData actionData, solroFen.Studio.Core.Entities.Workflow.Workflow workflow)
    {
        var containsValue = new ContainsItem(workflow)
        {
            Id = actionData.Id,
            Name = actionData.Name,
            Position = actionData.Position,
            Size = actionData.Size
        };

        return containsValue;
    }

    internal ContainsItemData SaveAction(ContainsItem action)
    {
        return new ContainsItemData
        {
            Id = action.Id,
            Name = action.Name,
            Position = action.Position,
            Size = action.Size
        };
    }
}
