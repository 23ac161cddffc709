/*
 * Exports a Gantt view as a JSON view of type "gantt" that carries only its name and the custom
 * properties derived from the source view and the new result.
 */
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Json;
using GanttView = solroFen.Studio.Web.Json.GanttView;

namespace solroFen.Studio.Web.Export.WorkflowItems;

internal class GanttViewExporter(CustomPropertyExporter customPropertyExporter)
{
    internal GanttView ExportGanttView(Entities.GanttView ganttView)
    {
        GanttView result = new()
        {
            Name = ganttView.Name,
            Type = "gantt"
        };
        result.CustomProperties =
            customPropertyExporter.ExportCustomProperties(ganttView, result);
        return result;
    }
}
