/*
 * Exports a recurrence view as a JSON view of type "recurrenceeditor" that carries only its name
 * and the custom properties derived from the source view and the new result.
 */
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Json;
using RecurrenceView = solroFen.Studio.Web.Json.RecurrenceView;

namespace solroFen.Studio.Web.Export.WorkflowItems;

internal class RecurrenceViewExporter(CustomPropertyExporter customPropertyExporter)
{
    internal RecurrenceView ExportRecurrenceView(Entities.RecurrenceView recurrenceView)
    {
        RecurrenceView result = new()
        {
            Name = recurrenceView.Name,
            Type = "recurrenceeditor"
        };
        result.CustomProperties =
            customPropertyExporter.ExportCustomProperties(recurrenceView, result);
        return result;
    }
}
