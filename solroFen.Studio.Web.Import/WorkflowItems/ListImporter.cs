/*
 * Turns a JSON list view into a List on the workflow given at construction. The title, filter
 * file, sort direction, bar activators and custom properties are always imported. Columns and the
 * sort field are imported only when the JSON names a binding class that exists in the workflow's
 * solution, because each column's attribute is resolved against that class. With a blank or
 * unresolved binding, the list is returned early with no columns and an empty issue list. Each
 * column goes through the same attribute, color, reference-picker and custom-property steps as a
 * form field.
 */
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Import.Results;

namespace solroFen.Studio.Web.Import.WorkflowItems
{
    internal class ListImporter
    {
        private readonly Workflow _workflow;
        private readonly BarImporter _barImporter;
        private readonly AttributeImporter _attributeImporter = new AttributeImporter();
        private readonly CustomPropertyImporter _customPropertyImporter = new CustomPropertyImporter();
        private readonly ColorAttributeImporter _colorAttributeImporter = new ColorAttributeImporter();
        private readonly ReferencePickerImporter _referencePickerImporter;


        public ListImporter(Workflow workflow, INamingScopeManager namingScopeManager)
        {
            _workflow = workflow;
            _barImporter = new BarImporter(workflow);
            _referencePickerImporter = new ReferencePickerImporter(namingScopeManager);
        }


        internal ImportResult<List> ImportList(string viewName, Json.List jsonView)
        {
            var issues = new List<ImportIssue>();
            // Only the exact string "eDescending" selects descending order; null or any other
            // value sorts ascending.
            var list = new List(_workflow)
            {
                Name = viewName,
                Title = ImportTitle(jsonView),
                FilterFile = jsonView.DefaultFilterFileName,
                SortDirection =
                    jsonView.SortDirection == "eDescending" ? SortDirection.Descending : SortDirection.Ascending
            };
            // Activators from the top bar and the view bar are combined, and a missing bar counts
            // as empty. Union also drops duplicates, as judged by the activator type's equality.
            var activators = Enumerable.Union(jsonView.Topbar?.Activators ?? Enumerable.Empty<Json.Activator>(),
                jsonView.Viewbar?.Activators ?? Enumerable.Empty<Json.Activator>());
            _barImporter.ImportBar(list, activators);
            _customPropertyImporter.ImportCustomProperties(list, jsonView.CustomProperties);
            if (string.IsNullOrWhiteSpace(jsonView.Binding))
                return new ImportResult<List>(list, issues);
            // SingleOrDefault throws if two classes share the name, and no match leaves Binding
            // null.
            list.Binding = _workflow.Solution.Classes.SingleOrDefault(c => c.Name == jsonView.Binding);
            if (list.Binding == null)
                return new ImportResult<List>(list, issues);
            // An unknown sort field name leaves SortField null without recording an issue.
            if (!string.IsNullOrWhiteSpace(jsonView.SortField))
                list.SortField = list.Binding.Attributes.SingleOrDefault(c => c.Name == jsonView.SortField);
            foreach (var jsonColumn in jsonView.Columns)
            {
                var columnResult = ImportColumn(jsonColumn, list);
                list.Columns.Add(columnResult.Result);
                issues.AddRange(columnResult.Issues);
            }

            return new ImportResult<List>(list, issues);
        }

        private string? ImportTitle(Json.List jsonView)
        {
            // A top bar that is present wins even when it has no static title entry. In that case
            // the result is null and the view bar is not consulted.
            if (jsonView.Topbar != null)
                return jsonView.Topbar.Title.FirstOrDefault(t => t.Type == "static")?.Text;
            if (jsonView.Viewbar != null)
                return jsonView.Viewbar.Title.FirstOrDefault(t => t.Type == "static")?.Text;
            return null;
        }


        private ImportResult<Column> ImportColumn(Json.Column jsonColumn, List list)
        {
            var issues = new List<ImportIssue>();
            // list.Binding is non-null here, since ImportList reaches the columns only after
            // resolving it.
            var attributeResult = _attributeImporter.ImportComplexAttribute(jsonColumn.Attribute, list.Binding);
            issues.AddRange(attributeResult.Issues);
            var column = new Column(list)
            {
                Name = jsonColumn.Label ?? string.Empty, Parent = list, Attribute = attributeResult.Result,
                ColorAttribute = _colorAttributeImporter.ImportReferencePickerSourceColorAttribute(
                    attributeResult.Result, jsonColumn.ColorAttribute)
            };
            var referencePickerIssues
                = _referencePickerImporter.ImportReferencePicker(column, jsonColumn);
            issues.AddRange(referencePickerIssues);
            _customPropertyImporter.ImportCustomProperties(column, jsonColumn.CustomProperties);
            return new ImportResult<Column>(column, issues);
        }
    }
}
