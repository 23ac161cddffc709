/*
 * Imports a wizard view by creating the wizard, resolving its bound class by exact name, then
 * building one page per JSON child in order. Each page's attribute is resolved against the
 * wizard's binding to become its child list. Custom properties are applied after the content, and
 * attribute issues from all pages are returned with the wizard.
 */
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Import.Results;

namespace solroFen.Studio.Web.Import.WorkflowItems;

/// <summary>
/// Imports a wizard with its pages, each page optionally backed by a child list.
/// </summary>
internal class WizardImporter
{
    private readonly Workflow _workflow;
    private readonly Solution _solution;
    private readonly CustomPropertyImporter _customPropertyImporter = new();
    private readonly AttributeImporter _attributeImporter = new ();
    private readonly IconImporter _iconImporter = new();

    public WizardImporter(Workflow workflow, Solution solution)
    {
        _workflow = workflow;
        _solution = solution;
    }

    internal ImportResult<Entities.Wizard> ImportWizard(string viewName, Json.Wizard jsonView)
    {
        var result = new Entities.Wizard(_workflow) { Name = viewName };
        if (!string.IsNullOrWhiteSpace(jsonView.Binding))
            result.Binding = _solution.Classes.SingleOrDefault(c => c.Name == jsonView.Binding);
        // Pages are imported after the binding is set because each page resolves its attribute
        // against wizard.Binding.
        var issues = ImportPages(result, jsonView);
        _customPropertyImporter.ImportCustomProperties(result, jsonView.CustomProperties);
        return new ImportResult<Entities.Wizard>(result, issues);
    }

    private ImportIssue[] ImportPages(Entities.Wizard wizard, Json.Wizard jsonView)
    {
        var issues = new List<ImportIssue>();
        // Page order follows the JSON order, and pages with attribute issues are still added.
        foreach (var jsonPage in jsonView.Children)
        {
            var result = ImportPage(jsonPage, wizard);
            wizard.Pages.Add(result.Result);
            issues.AddRange(result.Issues);
        }
        return issues.ToArray();
    }

    private ImportResult<Entities.Page> ImportPage(Json.Page jsonPage, Entities.Wizard wizard)
    {
        var issues = new List<ImportIssue>();
        // wizard.Binding can be null here when the JSON binding was blank or unmatched.
        var childResult = _attributeImporter.ImportComplexAttribute(jsonPage.Attribute, wizard.Binding);
        issues.AddRange(childResult.Issues);
        // A missing page name becomes an empty string.
        var result = new Entities.Page(wizard) { Name = jsonPage.Name ?? string.Empty, PageIcon = _iconImporter.ImportIcon(jsonPage.Icon), ChildList = childResult.Result };
        // Pages with a child list use the tab list mode; the others keep their default mode.
        if (result.ChildList != null)
            result.Mode = TabMode.List;
        _customPropertyImporter.ImportCustomProperties(result, jsonPage.CustomProperties);
        return new ImportResult<Entities.Page>(result, issues);
    }
}
