/*
 * Reads a ShowMessageActionData record into a ShowMessage entity of the given workflow, copying
 * Id, Name, Position, Size and Message and then applying custom properties. It has no save method.
 * The Obsolete attribute points to ShowMessageParser, which handles the ShowMessageData record in
 * both directions and builds the same ShowMessage type.
 */
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;
using solroFen.Studio.Core.Entities.Workflow;


namespace solroFen.Studio.Mobile.FileStorage.Parsing
{
    [System.Obsolete("This class is deprecated since version 2.6. It will be removed in Version 2.12. Use the new class "+nameof(ShowMessageParser)+" instead.")]
    internal class ShowMessageActionParser
    {
        private readonly CustomPropertiesParser _customPropertiesParser = new CustomPropertiesParser();

        internal ShowMessage LoadAction(ShowMessageActionData actionData, Workflow workflow)
        {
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
    }
}
