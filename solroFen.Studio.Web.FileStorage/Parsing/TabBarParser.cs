/*
 * Maps a tab bar and its tabs between the stored TabBarData and TabData classes and the workflow
 * entities, in both directions. Loading builds the TabBar first, with its binding class resolved
 * against the workflow's solution, and only then loads each tab against that bar, because tab
 * attributes are resolved through the bar's Solution and Binding. Custom properties are copied
 * last, both for the bar and for each tab.
 */
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.Parsing;

internal class TabBarParser
{
    private readonly AttributeParser _attributeParser = new();
    private readonly ClassParser _bindingParser = new();
    private readonly IconParser _iconParser = new();
    private readonly CustomPropertiesParser _customPropertiesParser = new();

    /// <summary>
    /// Tabs keep the order of tabBarData.Tabs. LoadTab only creates a tab, so adding it to Tabs
    /// happens here.
    /// </summary>
    internal TabBar LoadTabBar(TabBarData tabBarData, Workflow workflow)
    {
        var tabBar = new TabBar(workflow)
        {
            Id = tabBarData.Id,
            Name = tabBarData.Name,
            Binding = _bindingParser.LoadClass(tabBarData.Binding, workflow.Solution),
            Position = tabBarData.Position,
            Size = tabBarData.Size
        };

        foreach (TabData tabData in tabBarData.Tabs)
        {
            tabBar.Tabs.Add(LoadTab(tabData, tabBar));
        }

        _customPropertiesParser.LoadCustomProperties(tabBar, tabBarData);

        return tabBar;
    }

    /// <summary>
    /// Expects tabBar to carry its Binding already, because both ChildList and TargetReference are
    /// resolved against tabBar.Solution and tabBar.Binding. The returned tab is not added to
    /// tabBar.Tabs.
    /// </summary>
    internal Tab LoadTab(TabData tabData, TabBar tabBar)
    {
        var tab = new Tab(tabBar)
        {
            Id = tabData.Id,
            Name = tabData.Name,
            Mode = LoadMode(tabData),
            TabIcon = _iconParser.LoadIcon(tabData.Icon, tabData.IconFont),
            ChildList = _attributeParser.LoadComplexAttribute(tabData.Attribute, tabBar.Solution, tabBar.Binding),
            TargetReference = _attributeParser.LoadComplexAttribute(tabData.TargetReference, tabBar.Solution, tabBar.Binding)
        };

        _customPropertiesParser.LoadCustomProperties(tab, tabData);

        return tab;
    }

    [Obsolete("This method only exists because of backwards compatibility where the mode did not exist yet and can be removed in Version 2.14")]
    private static TabMode LoadMode(TabData tabData)
    {
        // When no Mode was stored, it is inferred: an Attribute that is not null and has a Length
        // above zero gives DetailView, otherwise None. A stored Mode is cast as is.
        bool tabContainsAttribute = tabData.Attribute is { Length: > 0 };
        return !tabData.Mode.HasValue ? tabContainsAttribute ? TabMode.DetailView : TabMode.None : (TabMode)tabData.Mode.Value;
    }

    internal TabBarData SaveTabBar(TabBar tabBar)
    {
        var tabBarData = new TabBarData
        {
            Id = tabBar.Id,
            Name = tabBar.Name,
            Binding = _bindingParser.SaveClass(tabBar.Binding),
            Position = tabBar.Position,
            Size = tabBar.Size
        };

        foreach (Tab tab in tabBar.Tabs)
        {
            tabBarData.Tabs.Add(SaveTab(tab));
        }

        _customPropertiesParser.SaveCustomProperties(tabBar, tabBarData);

        return tabBarData;
    }

    internal TabData SaveTab(Tab tab)
    {
        // Mode is always written, so files saved here never take the inference path in LoadMode.
        // Icon and IconFont are both taken from TabIcon and are recombined by LoadIcon on load.
        var tabData = new TabData
        {
            Id = tab.Id,
            Name = tab.Name,
            Mode = (int)tab.Mode,
            Icon = _iconParser.SaveIcon(tab.TabIcon),
            IconFont = _iconParser.SaveIconFont(tab.TabIcon),
            Attribute = _attributeParser.SaveComplexAttribute(tab.ChildList),
            TargetReference = _attributeParser.SaveComplexAttribute(tab.TargetReference)
        };

        _customPropertiesParser.SaveCustomProperties(tab, tabData);

        return tabData;
    }
}
