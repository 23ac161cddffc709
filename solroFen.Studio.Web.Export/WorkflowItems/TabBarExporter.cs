/*
 * Exports a tab bar as a JSON view of type "tabbed" with its name and binding. Each tab is added
 * as a child in source order through a TabExporter that is built from the icon, action and
 * property exporters, and custom properties are attached last.
 */
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Json;
using Tab = solroFen.Studio.Web.Json.Tab;
using TabBar = solroFen.Studio.Web.Json.TabBar;

namespace solroFen.Studio.Web.Export.WorkflowItems;

internal class TabBarExporter
{
    private readonly TabExporter _tabExporter;
    private readonly CustomPropertyExporter _customPropertyExporter;

    public TabBarExporter(IconExporter iconExporter,
        ActionExporter actionExporter,
        CustomPropertyExporter customPropertyExporter)
    {
        _tabExporter = new TabExporter(iconExporter, actionExporter, customPropertyExporter);
        _customPropertyExporter = customPropertyExporter;
    }

    internal TabBar ExportTabBar(Entities.TabBar tabBar)
    {
        var result = new TabBar
        {
            Name = tabBar.Name,
            Type = "tabbed",
            Binding = tabBar.Binding?.Name
        };

        foreach (var tab in tabBar.Tabs)
        {
            var jsonTab = _tabExporter.ExportTab(tab);
            result.Children.Add(jsonTab);
        }

        // Custom properties are exported after all tabs have been added to the result passed in.
        result.CustomProperties = _customPropertyExporter.ExportCustomProperties(tabBar, result);
        return result;
    }
}
