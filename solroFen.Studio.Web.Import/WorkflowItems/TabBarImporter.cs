/*
 * Builds a tab bar view from JSON by first resolving its binding class by name, then importing
 * each child as a tab and finally copying custom properties. Each tab's attribute is resolved
 * against the tab bar's binding, so the binding must be set before the tabs are imported. Issues
 * from all tabs are gathered into one result.
 */
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Import.Results;

namespace solroFen.Studio.Web.Import.WorkflowItems;

internal class TabBarImporter
{
    private readonly Workflow _workflow;
    private readonly Solution _solution;
    private readonly CustomPropertyImporter _customPropertyImporter = new();
    private readonly AttributeImporter _attributeImporter = new();
    private readonly IconImporter _iconImporter = new();

    public TabBarImporter(Workflow workflow, Solution solution)
    {
        _workflow = workflow;
        _solution = solution;
    }

    internal ImportResult<TabBar> ImportTabBar(string viewName, Json.TabBar jsonView)
    {
        var result = new TabBar(_workflow) { Name = viewName };
        if (!string.IsNullOrWhiteSpace(jsonView.Binding))
            result.Binding = _solution.Classes.SingleOrDefault(c => c.Name == jsonView.Binding);
        var issues = ImportTabs(result, jsonView);
        _customPropertyImporter.ImportCustomProperties(result, jsonView.CustomProperties);
        return new ImportResult<TabBar>(result, issues);
    }

    private ImportIssue[] ImportTabs(TabBar tabBar, Json.TabBar jsonView)
    {
        var issues = new List<ImportIssue>();
        // Tabs are added in JSON order, even when their attribute import reports issues.
        foreach (var jsonTab in jsonView.Children)
        {
            var result = ImportTab(jsonTab, tabBar);
            tabBar.Tabs.Add(result.Result);
            issues.AddRange(result.Issues);
        }
        return issues.ToArray();
    }

    private ImportResult<Tab> ImportTab(Json.Tab jsonTab, TabBar tabBar)
    {
        var issues = new List<ImportIssue>();
        var childResult = _attributeImporter.ImportComplexAttribute(jsonTab.Attribute, tabBar.Binding);
        issues.AddRange(childResult.Issues);
        var result = new Tab(tabBar) { Name = jsonTab.Name ?? string.Empty, TabIcon = _iconImporter.ImportIcon(jsonTab.Icon), ChildList = childResult.Result };
        // A tab gets list mode only when its attribute resolved to a child list; otherwise its
        // mode is left unchanged.
        if (result.ChildList != null)
            result.Mode = TabMode.List;
        _customPropertyImporter.ImportCustomProperties(result, jsonTab.CustomProperties);
        return new ImportResult<Tab>(result, issues);
    }
}
