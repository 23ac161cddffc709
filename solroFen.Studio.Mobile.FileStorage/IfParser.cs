/*
 * Converts If actions to and from IfData. It copies id, name, position and size, then each case
 * through the inherited CaseParser LoadCase and SaveCase, and finally custom properties. Case
 * order is kept in both directions, so a saved and reloaded If lists its cases in the same
 * sequence.
 */
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;

namespace solroFen.Studio.Mobile.FileStorage.Parsing;

internal class IfParser : CaseParser
{
    public If LoadAction(IfData actionData, Core.Entities.Workflow.Workflow workflow)
    {
        var action = new If(workflow)
        {
            Id = actionData.Id,
            Name = actionData.Name,
            Position = actionData.Position,
            Size = actionData.Size,
        };

        foreach (var caseData in actionData.Cases)
        {
            var newCase = LoadCase(caseData, action);
            action.Cases.Add(newCase);
        }

        _customPropertiesParser.LoadCustomProperties(action, actionData);
        return action;
    }

    public IfData SaveAction(If action)
    {
        var actionData = new IfData
        {
            Id = action.Id,
            Name = action.Name,
            Position = action.Position,
            Size = action.Size,
        };

        // The @ prefix is required because case is a C# keyword.
        foreach (var @case in action.Cases)
        {
            var caseData = SaveCase(@case);
            actionData.Cases.Add(caseData);
        }

        _customPropertiesParser.SaveCustomProperties(action, actionData);
        return actionData;
    }
}
