/*
 * Exports a kanban view as a JSON view of type "kanban" that carries only its name and the custom
 * properties derived from the source view and the new result.
 */
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Json;
using KanbanView = solroFen.Studio.Web.Json.KanbanView;

namespace solroFen.Studio.Web.Export.WorkflowItems;

internal class KanbanViewExporter(CustomPropertyExporter customPropertyExporter)
{
    internal KanbanView ExportKanbanView(Entities.KanbanView kanbanView)
    {
        KanbanView result = new()
        {
            Name = kanbanView.Name,
            Type = "kanban"
        };
        result.CustomProperties =
            customPropertyExporter.ExportCustomProperties(kanbanView, result);
        return result;
    }
}
