/*
 * Creates a Gantt view on the given workflow, names it with the supplied view name and copies the
 * JSON view's custom properties onto it; no other setting of the JSON view is read.
 */
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Import.WorkflowItems
{
    internal class GanttViewImporter(Workflow workflow)
    {
        private readonly CustomPropertyImporter _customPropertyImporter = new CustomPropertyImporter();

        internal GanttView ImportGanttView(string viewName, Json.GanttView jsonView)
        {
            var ganttView = new GanttView(workflow)
            {
                Name = viewName
            };
            _customPropertyImporter.ImportCustomProperties(ganttView, jsonView.CustomProperties);
            return ganttView;
        }
    }
}
