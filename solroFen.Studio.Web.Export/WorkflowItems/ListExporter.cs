/*
 * Exports a list view as JSON with its binding, filter file, sort settings, title and button bars,
 * columns and an optional default activator. Column-chooser lists are not exported as views.
 * Instead, ReferencePickerExporter uses them as catalogs for fields and columns that lead to them.
 * Each exported column can itself receive such picker data.
 */
using System.Linq;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Json;
using solroFen.Studio.Web.Routines;
using Activator = solroFen.Studio.Web.Json.Activator;
using Column = solroFen.Studio.Web.Json.Column;
using List = solroFen.Studio.Web.Json.List;

namespace solroFen.Studio.Web.Export.WorkflowItems;

internal class ListExporter(
    BarExporter barExporter,
    ActionExporter actionExporter,
    ReferencePickerExporter referencePickerExporter,
    CustomPropertyExporter customPropertyExporter, ColorAttributeConverter converter)
{
    internal List ExportList(Entities.List list)
    {
        // A column-chooser list produces null instead of a view.
        if (list.Mode == ListMode.Columnchooser)
            return null;

        // The sort field is written as its external attribute's name. Any direction other than
        // Ascending is written as "eDescending".
        var result = new List
        {
            Name = list.Name,
            Type = "list",
            Binding = list.Binding?.Name,
            DefaultFilterFileName = list.FilterFile,
            SortField = list.SortField?.ExternalAttribute?.Name,
            SortDirection = list.SortDirection == SortDirection.Ascending ? "eAscending" : "eDescending",
            Topbar = barExporter.ExportBar(
                [
                    new Entities.TitleElement(list)
                    {
                        // The title is wrapped in a text element, with null becoming empty, so the
                        // top bar always gets one element. The buttons go to the view bar.
                        Type = Entities.TitleElementType.Text,
                        Text = list.Title ?? string.Empty
                    }
                ]),
            Viewbar = barExporter.ExportBar(null, list.Buttons)
        };

        foreach (var column in list.Columns)
        {
            var jsonColumn = ExportColumn(column);
            result.Columns.Add(jsonColumn);
        }

        ExportActivator(list, result);

        result.CustomProperties = customPropertyExporter.ExportCustomProperties(list, result);
        return result;
    }

    private void ExportActivator(Entities.List list, List jsonView)
    {
        // Only the first edge that leaves this list within its own workflow becomes the default
        // activator. With no such edge, or no exportable action for it, the list has no activator.
        var edge = list.Workflow.Items.OfType<WebEdge>()
            .Where(t => t.StartItem == list)
            .FirstOrDefault();
        if (edge == null)
            return;
        var action = actionExporter.ExportActionFromEdge(edge);
        if (action == null)
            return;
        jsonView.Activators.Add(new Activator
        {
            Action = action,
            Default = true
        });
    }

    private Column ExportColumn(Entities.Column column)
    {
        var result = new Column
        {
            Attribute = column.Attribute?.ToString(),
            UseDisplayColor = column.ColorAttribute != null,
            ColorAttribute = converter.ConvertColorAttribute(column.Attribute, column.ColorAttribute),
            Label = column.Name,
        };

        // The column gets catalog and filter data only when it leads to a column-chooser list.
        // Custom properties are exported afterwards from the finished column.
        referencePickerExporter.ExportReferencePicker(column, result);
        result.CustomProperties = customPropertyExporter.ExportCustomProperties(column, result);
        return result;
    }
}
