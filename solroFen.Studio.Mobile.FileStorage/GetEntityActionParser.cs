/*
 * Turns a stored get-entity action record into an AccessEntity tied to the given workflow: it
 * copies the id, name, position and size, then passes the new entity and the record to a shared
 * custom-properties parser.
 */
using System;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;

namespace solroFen.Studio.Mobile.FileStorage.Parsing;

[Obsolete("This class is deprecated since version 2.6. It will be removed in Version 2.12. Use the new class AccessEntityParser instead.")]
internal class GetEntityActionParser
{
    private readonly CustomPropertiesParser _customPropertiesParser = new CustomPropertiesParser();
    
    /// <summary>
    /// Each call builds a new entity; the workflow goes to its constructor and the record's fields
    /// are copied across unchanged.
    /// </summary>
    internal AccessEntity LoadAction(GetEntityActionData actionData, Workflow workflow)
    {
        var action = new AccessEntity(workflow)
        {
            Id = actionData.Id,
            Name = actionData.Name,
            Position = actionData.Position,
            Size = actionData.Size
        };
            
        // Set custom properties
        _customPropertiesParser.LoadCustomProperties(action, actionData);

        return action;
    }
}
