/*
 * Creates a recurrence view belonging to the constructor's workflow, named after the given view
 * name, and copies across the JSON view's custom properties, the only part of the JSON view it
 * reads.
 */
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Import.WorkflowItems
{
    internal class RecurrenceViewImporter(Workflow workflow)
    {
        private readonly CustomPropertyImporter _customPropertyImporter = new CustomPropertyImporter();

        internal RecurrenceView ImportRecurrenceView(string viewName, Json.RecurrenceView jsonView)
        {
            var recurrenceView = new RecurrenceView(workflow)
            {
                Name = viewName
            };
            _customPropertyImporter.ImportCustomProperties(recurrenceView, jsonView.CustomProperties);
            return recurrenceView;
        }
    }
}
