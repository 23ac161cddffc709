/*
 * Exports a scheduler view as a JSON view of type "scheduler" that carries only its name and the
 * custom properties derived from the source view and the new result.
 */
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Json;
using SchedulerView = solroFen.Studio.Web.Json.SchedulerView;

namespace solroFen.Studio.Web.Export.WorkflowItems;

internal class SchedulerViewExporter(CustomPropertyExporter customPropertyExporter)
{
    internal SchedulerView ExportSchedulerView(Entities.SchedulerView schedulerView)
    {
        SchedulerView result = new()
        {
            Name = schedulerView.Name,
            Type = "scheduler"
        };
        result.CustomProperties =
            customPropertyExporter.ExportCustomProperties(schedulerView, result);
        return result;
    }
}
