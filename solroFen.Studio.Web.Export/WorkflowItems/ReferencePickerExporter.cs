/*
 * Adds catalog data to a field or column whose navigation leads to a column-chooser list. Every
 * list column becomes a catalog column, and the searchable ones are listed again as searchable
 * columns. The list's filter file and sort settings are added as the filter.
 */
using System.Collections.Generic;
using System.Linq;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Json;
using Column = solroFen.Studio.Web.Json.Column;

namespace solroFen.Studio.Web.Export.WorkflowItems;

internal class ReferencePickerExporter(ExportLocator locator)
{
    internal void ExportReferencePicker(WebWorkflowItem item, IReferencePickerSource source)
    {
        var list = locator.LocateNextWorkflowItem(item) as Entities.List;
        // Anything other than a column-chooser list, including null, leaves the source unchanged.
        if (list == null || list.Mode != ListMode.Columnchooser)
            return;

        List<Column> columns = [];
        List<Column> searchableColumns = [];
        foreach (var column in list.Columns)
        {
            var jsonColumn = new Column
            {
                Attribute = column.Attribute?.ToString(),
                Label = column.Name
            };
            columns.Add(jsonColumn);
            // The searchable entries are the same Column objects as those in the catalog list.
            if (column.IsSearchable)
                searchableColumns.Add(jsonColumn);
        }

        // Empty collections are written as null rather than as empty arrays.
        source.CatalogColumns = columns.Count > 0 ? columns.ToArray() : null;
        source.SearchableColumns = searchableColumns.Count > 0 ? searchableColumns.ToArray() : null;
        source.Filter = ExportFilter(list);
    }

    private Filter ExportFilter(Entities.List list)
    {
        // As in list export, any direction other than ascending maps to "eDescending".
        return new Filter
        {
            File = list.FilterFile,
            DefaultFilterSortingField = list.SortField?.ToString(),
            DefaultFilterSortingDirection = list.SortDirection == SortDirection.Ascending
                ? "eAscending"
                : "eDescending"
        };
    }
}
