/*
 * Converts a workflow's RecurrenceView to and from RecurrenceViewData. Id, Name, Position and Size
 * are copied directly, and every other property is delegated to CustomPropertiesParser. Load and
 * save are exact mirrors, so each field listed in one must also appear in the other.
 */
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.Parsing
{
    internal class RecurrenceViewParser
    {
        private readonly CustomPropertiesParser _customPropertiesParser = new CustomPropertiesParser();

        /// <summary>
        /// The view is created with the workflow as its owner before custom properties are applied
        /// to it.
        /// </summary>
        internal RecurrenceView LoadRecurrenceView(RecurrenceViewData recurrenceViewData, Core.Entities.Workflow.Workflow workflow)
        {
            RecurrenceView recurrenceView = new RecurrenceView(workflow)
            {
                Id = recurrenceViewData.Id,
                Name = recurrenceViewData.Name,
                Position = recurrenceViewData.Position,
                Size = recurrenceViewData.Size
            };

            _customPropertiesParser.LoadCustomProperties(recurrenceView, recurrenceViewData);

            return recurrenceView;
        }

        /// <summary>
        /// Custom properties are written onto the data object after the four core fields.
        /// </summary>
        internal RecurrenceViewData SaveRecurrenceView(RecurrenceView recurrenceView)
        {
            RecurrenceViewData recurrenceViewData = new RecurrenceViewData
            {
                Id = recurrenceView.Id,
                Name = recurrenceView.Name,
                Position = recurrenceView.Position,
                Size = recurrenceView.Size
            };

            _customPropertiesParser.SaveCustomProperties(recurrenceView, recurrenceViewData);

            return recurrenceViewData;
        }
    }
}
