/*
 * Copies a Greater action's id, name, position and size into GreaterData and back. Unlike the
 * other parsers beside it, neither direction reads or writes custom properties, so only these four
 * fields pass through.
 */
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;
using solroFen.Studio.Core.FileStorage.Parsing;

namespace solroFen.Studio.Mobile.FileStorage.Parsing;

internal class GreaterParser
{
    internal Greater LoadAction(GreaterData actionData, Core.Entities.Workflow.Workflow workflow)
    {
        var action = new Greater(workflow)
        {
            Id = actionData.Id,
            Name = actionData.Name,
            Position = actionData.Position,
            Size = actionData.Size,
        };

        return action;
    }

    internal GreaterData SaveAction(Greater action)
    {
        return new GreaterData
        {
            Id = action.Id,
            Name = action.Name,
            Position = action.Position,
            Size = action.Size,
        };
    }
}
