/*
 * Reads a ScriptActionData record into a Script entity of the given workflow, copying Id, Name,
 * Position, Size and the script Code, then applying custom properties. It only loads. The Obsolete
 * attribute names ScriptParser, which maps the ScriptData record in both directions and yields the
 * same Script type.
 */
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.FileStorage.Parsing
{
    [System.Obsolete("This class is deprecated since version 2.6. It will be removed in Version 2.12. Use the new class " + nameof(ScriptParser) + " instead.")]
    internal class ScriptActionParser
    {
        private readonly CustomPropertiesParser _customPropertiesParser = new CustomPropertiesParser();

        internal Script LoadAction(ScriptActionData actionData, Workflow workflow)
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
    }
}
