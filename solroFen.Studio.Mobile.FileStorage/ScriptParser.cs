/*
 * Maps a Script entity to and from ScriptData for file storage. Load and save copy the same five
 * fields (Id, Name, Position, Size and Code) in opposite directions. Each then lets
 * CustomPropertiesParser carry the custom properties, so the two methods mirror each other field
 * for field.
 */
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.FileStorage.Parsing
{
    internal class ScriptParser
    {
        private readonly CustomPropertiesParser _customPropertiesParser = new CustomPropertiesParser();

        internal Script LoadAction(ScriptData actionData, Workflow workflow)
        {
            var scriptAction = new Script(workflow)
            {
                Id = actionData.Id,
                Name = actionData.Name,
                Position = actionData.Position,
                Size = actionData.Size,
                Code = actionData.Code
            };

            _customPropertiesParser.LoadCustomProperties(scriptAction, actionData);

            return scriptAction;
        }

        internal ScriptData SaveAction(Script action)
        {
            var actionData = new ScriptData
            {
                Id = action.Id,
                Name = action.Name,
                Position = action.Position,
                Size = action.Size,
                Code = action.Code
            };

            // Custom properties go last, after the fixed fields, matching the order used in
            // LoadAction.
            _customPropertiesParser.SaveCustomProperties(action, actionData);

            return actionData;
        }
    }
}
