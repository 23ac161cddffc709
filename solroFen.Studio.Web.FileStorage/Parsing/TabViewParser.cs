/*
 * Reads the TabViewData layout into the same TabBar and Tab entities that TabBarParser produces.
 * It has no save method; TabBarParser.SaveTabBar accepts the same TabBar entity and writes
 * TabBarData. Loading follows the same order as in TabBarParser: the bar and its binding first,
 * then its tabs, then custom properties.
 */
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.Parsing;

[Obsolete("This class is deprecated since version 2.5. It will be removed in Version 2.11. Use the new class TabBarParser instead.")]
internal class TabViewParser
{
    private readonly AttributeParser _attributeParser = new();
    private readonly ClassParser _bindingParser = new();
    private readonly IconParser _iconParser = new();
    private readonly CustomPropertiesParser _customPropertiesParser = new();

    internal TabBar LoadTabBar(TabViewData tabViewData, Workflow workflow)
    {
        var tabBar = new TabBar(workflow)
        {
            Id = tabViewData.Id,
            Name = tabViewData.Name,
            Binding = _bindingParser.LoadClass(tabViewData.Binding, workflow.Solution),
            Position = tabViewData.Position,
            Size = tabViewData.Size
        };

        foreach (TabData tabData in tabViewData.Tabs)
        {
            tabBar.Tabs.Add(LoadTab(tabData, tabBar));
        }

        _customPropertiesParser.LoadCustomProperties(tabBar, tabViewData);

        return tabBar;
    }

    /// <summary>
    /// Unlike TabBarParser.LoadTab, this reads only ChildList from the data; TargetReference is not
    /// set here.
    /// </summary>
    private Tab LoadTab(TabData tabData, TabBar tabBar)
    {
        var tab = new Tab(tabBar)
        {
            Id = tabData.Id,
            Name = tabData.Name,
            Mode = LoadMode(tabData),
            TabIcon = _iconParser.LoadIcon(tabData.Icon, tabData.IconFont),
            ChildList = _attributeParser.LoadComplexAttribute(tabData.Attribute, tabBar.Solution, tabBar.Binding)
        };

        _customPropertiesParser.LoadCustomProperties(tab, tabData);

        return tab;
    }

    [Obsolete("This method only exists because of backwards compatibility where the mode did not exist yet and can be removed in Version 2.14")]
    private static TabMode LoadMode(TabData tabData)
    {
        // Same inference as in TabBarParser: without a stored Mode, a non-empty Attribute means
        // DetailView, otherwise None.
        bool tabContainsAttribute = tabData.Attribute is { Length: > 0 };
        return !tabData.Mode.HasValue ? tabContainsAttribute ? TabMode.DetailView : TabMode.None : (TabMode)tabData.Mode.Value;
    }
}
