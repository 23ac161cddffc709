/*
 * Maps a ShowMessage entity to and from ShowMessageData. Both methods copy Id, Name, Position,
 * Size and Message. They then pass the entity and the record to CustomPropertiesParser, so custom
 * properties follow the fixed fields.
 */
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;
using solroFen.Studio.Core.Entities.Workflow;


namespace solroFen.Studio.Mobile.FileStorage.Parsing
{
    internal class ShowMessageParser
    {
        private readonly CustomPropertiesParser _customPropertiesParser = new CustomPropertiesParser();

        internal ShowMessage LoadAction(ShowMessageData actionData, Workflow workflow)
        {
            // The entity is bound to the given workflow at construction, before any field is
            // copied.
            var showMessageAction = new ShowMessage(workflow)
            {
                Id = actionData.Id,
                Name = actionData.Name,
                Position = actionData.Position,
                Size = actionData.Size,
                Message = actionData.Message
            };

            _customPropertiesParser.LoadCustomProperties(showMessageAction, actionData);

            return showMessageAction;
        }

        internal ShowMessageData SaveAction(ShowMessage action)
        {
            // Saving mirrors LoadAction field for field, so the message text survives a save
            // followed by a reload.
            var actionData = new ShowMessageData
            {
                Id = action.Id,
                Name = action.Name,
                Position = action.Position,
                Size = action.Size,
                Message = action.Message
            };

            _customPropertiesParser.SaveCustomProperties(action, actionData);

            return actionData;
        }
    }
}
