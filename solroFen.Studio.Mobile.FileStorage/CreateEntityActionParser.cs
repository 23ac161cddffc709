/*
 * Builds a CreateEntity action from CreateEntityActionData and only loads; it produces the same
 * entity type that CreateEntityParser loads and saves. The bound class is resolved against the
 * workflow's solution, then each stored setter is loaded, then custom properties are copied.
 */
namespace solroFen.Studio.Mobile.FileStorage.Parsing;

using System;

using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;

[ObsoleteAttribute( "This class is deprecated since version 2.6. It will be removed in Version 2.12. Use the new class CreateEntityData instead." )]
internal class CreateEntityActionParser
{
    private readonly ClassParser _bindingParser = new();
    private readonly SetterParser _setterParser = new();
    private readonly CustomPropertiesParser _customPropertiesParser = new();

    internal CreateEntity LoadAction( CreateEntityActionData actionData, Workflow workflow )
    {
        var action = new CreateEntity( workflow )
        {
            Id = actionData.Id,
            Name = actionData.Name,
            Position = actionData.Position,
            Size = actionData.Size,
            Class = _bindingParser.LoadClass( actionData.Class, workflow.Solution ),
        };

        // A null Setters list is read as empty, so data without setters still loads.
        foreach ( var setterData in actionData.Setters ?? [] )
        {
            // Each setter is loaded with the action as its owner, which is why the action is
            // created before its setters.
            var setter = _setterParser.LoadSetter( setterData, action );
            action.Setters.Add( setter );
        }

        _customPropertiesParser.LoadCustomProperties( action, actionData );

        return action;
    }
}
