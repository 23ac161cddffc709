/*
 * Converts CreateEntity actions to and from CreateEntityData. Loading creates the action, resolves
 * its class through ClassParser against the workflow's solution, then loads each setter with the
 * action as its owner. Saving does the reverse, converting the class and then each setter in list
 * order. In both directions, custom properties are handled last by CustomPropertiesParser.
 */
namespace solroFen.Studio.Mobile.FileStorage.Parsing;


using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;

internal class CreateEntityParser
{
    private readonly ClassParser _bindingParser = new();
    private readonly SetterParser _setterParser = new();
    private readonly CustomPropertiesParser _customPropertiesParser = new();

    internal CreateEntity LoadAction( CreateEntityData actionData, Workflow workflow )
    {
        var action = new CreateEntity( workflow )
        {
            Id = actionData.Id,
            Name = actionData.Name,
            Position = actionData.Position,
            Size = actionData.Size,
            Class = _bindingParser.LoadClass( actionData.Class, workflow.Solution ),
        };

        // Null Setters in stored data is treated as an empty list.
        foreach ( var setterData in actionData.Setters ?? [] )
        {
            var setter = _setterParser.LoadSetter( setterData, action );
            action.Setters.Add( setter );
        }

        _customPropertiesParser.LoadCustomProperties( action, actionData );

        return action;
    }

    internal CreateEntityData SaveAction( CreateEntity action )
    {
        var actionData = new CreateEntityData
        {
            Id = action.Id,
            Name = action.Name,
            Position = action.Position,
            Size = action.Size,
            Class = _bindingParser.SaveClass( action.Class )
        };
        // A fresh list is always written, even when the action has no setters, so saved data never
        // carries null Setters. Setters keep the order they have on the action.
        actionData.Setters = [];
        foreach ( var setter in action.Setters )
        {
            var setterData = _setterParser.SaveSetter( setter );
            actionData.Setters.Add( setterData );
        }

        _customPropertiesParser.SaveCustomProperties( action, actionData );

        return actionData;
    }
}
