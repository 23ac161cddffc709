/*
 * Loads the legacy IfActionData shape into an If action, the same way IfParser.LoadAction does for
 * IfData. Each case goes through the LoadCase inherited from CaseParser. The custom-properties
 * step uses the parser field that base class supplies. No save method exists, so
 * IfParser.SaveAction is the only writer of If actions shown.
 */
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;
using System;

namespace solroFen.Studio.Mobile.FileStorage.Parsing;

[Obsolete(
    $"This class is deprecated since version 2.6. It will be removed in Version 2.12. Use the new class {nameof(IfParser)} instead.")]
internal class IfActionParser : CaseParser
{
    public If LoadAction(IfActionData actionData, Core.Entities.Workflow.Workflow workflow)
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
            // Cases are added in stored order, and each is built with this If passed to LoadCase.
            var newCase = LoadCase(caseData, action);
            action.Cases.Add(newCase);
        }

        _customPropertiesParser.LoadCustomProperties(action, actionData);
        return action;
    }
}
