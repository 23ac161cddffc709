/*
 * Loads a ScanCode action from the older ScanActionData record by copying id, name, position and
 * size and then the custom properties. There is no save method, so this class reads that record
 * shape but never writes it.
 */
using System;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;

namespace solroFen.Studio.Mobile.FileStorage.Parsing
{
    [Obsolete("This class is deprecated since version 2.6. It will be removed in Version 2.12. Use the new class ScanCodeParser instead.")]
    internal class ScanActionParser
    {
        private readonly CustomPropertiesParser _customPropertiesParser = new CustomPropertiesParser();

        internal ScanCode LoadAction(ScanActionData actionData, Core.Entities.Workflow.Workflow workflow)
        {
            var action = new ScanCode(workflow)
            {
                Id = actionData.Id,
                Name = actionData.Name,
                Position = actionData.Position,
                Size = actionData.Size
            };

            _customPropertiesParser.LoadCustomProperties(action, actionData);

            return action;
        }
    }
}
