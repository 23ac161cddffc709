/*
 * Turns a JSON reference-picker description into a new list in the workflow, bound to the picked
 * attribute's reference class. The list is joined to the source workflow item by an edge. The
 * optional filter is imported first and sets the sort field, sort direction and filter file.
 * Catalog columns follow, each marked searchable when a searchable column names the same
 * attribute. Issues from the filter and from every column are gathered and returned, and nothing
 * is added to the workflow when any guard fails.
 */
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Entities.Interfaces;
using solroFen.Studio.Web.Json;
using List = solroFen.Studio.Web.Entities.List;

namespace solroFen.Studio.Web.Import.WorkflowItems;

internal class ReferencePickerImporter(INamingScopeManager namingScopeManager)
{
    private readonly INamingScopeManager _namingScopeManager = namingScopeManager;
    private readonly AttributeImporter _attributeImporter = new();

    internal ImportIssue[] ImportReferencePicker(Entities.Interfaces.IReferencePickerSource source, Json.IReferencePickerSource jsonSource)
    {
        if (jsonSource.CatalogColumns == null)
            return [];
        if (source is not WebWorkflowItem webWorkflowItem)
            return [];
        if (source.Attribute == null)
            return [];
        // The second-to-last attribute in the chain is used, so a chain needs at least two
        // entries; with fewer, nothing is created.
        if (source.Attribute.Attributes.Length < 2)
            return [];
        var attribute = source.Attribute.Attributes[^2];
        if (attribute.ReferenceClass is null)
            return [];
        // inject list
        var list = new List(webWorkflowItem.Workflow);
        // The attribute's string form names both the list and the edge: for "Order", they are
        // scoped from "Order_CatalogColumns" and "Order_Edge".
        var parentLabel = $"{attribute}";
        list.Name = _namingScopeManager.ApplyNamingScope(list, $"{parentLabel}_CatalogColumns");
        list.Mode = ListMode.ReferencePicker;
        list.Binding = attribute.ReferenceClass;
        var issues = new List<ImportIssue>();
        // Filter issues do not stop the import; the list is still built without its sort settings.
        var filterIssues = ImportFilter(list, jsonSource);
        issues.AddRange(filterIssues);
        foreach(var jsonColumn in jsonSource.CatalogColumns)
        {
            // Columns are resolved against the list binding, and a failed resolution still adds
            // the column, with its issues kept.
            var importedAttributeResult = _attributeImporter.ImportComplexAttribute(jsonColumn.Attribute, list.Binding);
            issues.AddRange(importedAttributeResult.Issues);
            var column = new Entities.Column(list) { Attribute = importedAttributeResult.Result, Name = jsonColumn.Label ?? string.Empty};
            if (jsonSource.SearchableColumns?.Any(sc => sc.Attribute == jsonColumn.Attribute) == true)
                column.IsSearchable = true;
            list.Columns.Add(column);
        }
        // The list is added before the edge that points to it.
        webWorkflowItem.Workflow.Items.Add(list);
        var edge = new WebEdge(webWorkflowItem.Workflow);
        edge.Name = _namingScopeManager.ApplyNamingScope(edge, parentLabel + "_Edge");
        edge.StartItem = webWorkflowItem;
        edge.EndItem = list;
        webWorkflowItem.Workflow.Items.Add(edge);
        return [.. issues];
    }

    private ImportIssue[] ImportFilter(List list, Json.IReferencePickerSource jsonSource)
    {
        if (jsonSource.Filter == null)
            return [];
        // Sorting is imported only when both field and direction are non-blank; otherwise even the
        // filter file is not set.
        if (string.IsNullOrWhiteSpace(jsonSource.Filter.DefaultFilterSortingField) || string.IsNullOrWhiteSpace(jsonSource.Filter.DefaultFilterSortingDirection))
            return [];
        var importedAttributeResult = _attributeImporter.ImportSimpleAttribute(jsonSource.Filter.DefaultFilterSortingField, list.Binding);
        // Any issue from the sort field stops here, leaving the filter file, sort field and
        // direction unset.
        if (importedAttributeResult.Issues.Length > 0)
            return [.. importedAttributeResult.Issues];
        list.FilterFile = jsonSource.Filter.File;
        list.SortField = importedAttributeResult.Result;
        // A direction other than these two values leaves SortDirection unchanged, while the filter
        // file and sort field are still set.
        switch (jsonSource.Filter.DefaultFilterSortingDirection)
        {
            case "eAscending":
                list.SortDirection = SortDirection.Asc;
                break;
            case "eDescending":
                list.SortDirection = SortDirection.Desc;
                break;
        }
        return [];
    }
}
