/*
 * Converts a ScanCode entity to and from its ScanCodeData record for file storage. LoadAction
 * builds the entity inside the given workflow from the record's Id, Name, Position and Size, and
 * SaveAction copies the same four fields back. Both then pass the entity and the record to the
 * shared CustomPropertiesParser, so custom properties travel alongside the fixed fields.
 */
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.FileStorage.Parsing
{
    internal class ScanCodeParser
    {
        private readonly CustomPropertiesParser _customPropertiesParser = new CustomPropertiesParser();

        internal ScanCode LoadAction(ScanCodeData actionData, Workflow workflow)
        {
            var scanCode = new ScanCode(workflow) 
                               {
                                   Id = actionData.Id,
                                   Name = actionData.Name,
                                   Position = actionData.Position,
                                   Size = actionData.Size
                               };

            // Custom properties are applied after the fixed fields are set, so they are written
            // onto an entity that is already fully initialised.
            _customPropertiesParser.LoadCustomProperties(scanCode, actionData);
            
            return scanCode;
        }

        internal ScanCodeData SaveAction(ScanCode action)
        {
            var actionData = new ScanCodeData()
                               {
                                   Id = action.Id,
                                   Name = action.Name,
                                   Position = action.Position,
                                   Size = action.Size
                               };

            _customPropertiesParser.SaveCustomProperties(action, actionData);

            return actionData;
        }
    }
}
