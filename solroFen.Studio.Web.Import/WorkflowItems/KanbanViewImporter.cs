/*
 * Creates a Kanban view attached to the workflow passed at construction, sets only its name and
 * copies the custom properties from the JSON view; other JSON content is not imported.
 */
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Import.WorkflowItems
{
    internal class KanbanViewImporter(Workflow workflow)
    {
        private readonly CustomPropertyImporter _customPropertyImporter = new CustomPropertyImporter();

        internal KanbanView ImportKanbanView(string viewName, Json.KanbanView jsonView)
        {
            var kanbanView = new KanbanView(workflow)
            {
                Name = viewName
            };
            _customPropertyImporter.ImportCustomProperties(kanbanView, jsonView.CustomProperties);
            return kanbanView;
        }
    }
}
