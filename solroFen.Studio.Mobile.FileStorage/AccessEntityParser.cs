/*
 * Maps access-entity workflow actions to and from their data records. Id, name, position and size
 * are copied, and custom properties pass through the shared custom-properties parser in each
 * direction.
 */
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage;

namespace solroFen.Studio.Mobile.FileStorage.Parsing;

internal class AccessEntityParser
{
    private readonly CustomPropertiesParser _customPropertiesParser = new();

    internal AccessEntity LoadAction(AccessEntityData actionData, solroFen.Studio.Core.Entities.Workflow.Workflow workflow)
    {
        var accessClass = new AccessEntity(workflow)
        {
            Id = actionData.Id,
            Name = actionData.Name,
            Position = actionData.Position,
            Size = actionData.Size
        };
        // Runs once the entity exists, because the custom-properties parser fills this instance in
        // place rather than returning a new one.
        _customPropertiesParser.LoadCustomProperties(accessClass, actionData);

        return accessClass;
    }

    internal AccessEntityData SaveAction(AccessEntity action)
    {
        var accessClassData = new AccessEntityData
        {
            Id = action.Id,
            Name = action.Name,
            Position = action.Position,
            Size = action.Size
        };
        _customPropertiesParser.SaveCustomProperties(action, accessClassData);

        return accessClassData;
    }
}
