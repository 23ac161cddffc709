/*
 * Converts a TabBar entity to its stored TabBarData and back. Loading creates the bar and fills
 * the shared view fields through MobileViewParser. It then resolves the binding class and loads
 * each tab against that bar, and custom properties come last. For every tab in attribute mode
 * whose attribute resolves to a child list, one "attribute" output is added to the bar. Saving
 * follows the same order and writes each tab's mode as an integer.
 */
using System;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Entities.Properties;
using solroFen.Studio.Mobile.FileStorage.Data;

namespace solroFen.Studio.Mobile.FileStorage.Parsing
{
    internal class TabBarParser
    {
        /// <summary>
        /// Resolves the bar's binding class on load and turns it back into stored form on save.
        /// </summary>
        private readonly ClassParser _bindingParser = new();
        private readonly AttributeParser _attributeParser = new();
        private readonly IconParser _iconParser = new();
        private readonly MobileViewParser _mobileViewParser = new();
        private readonly CustomPropertiesParser _customPropertiesParser = new();

        internal TabBar LoadTabBar(TabBarData viewData, Workflow workflow)
        {
            var view = new TabBar(workflow);

            _mobileViewParser.LoadMobileView(view, viewData);

            // This must run before the tab loop, because LoadTab passes tabBar.Binding to
            // LoadComplexAttribute. If this line moved below the loop, every tab's attribute would
            // resolve against whatever Binding held before.
            view.Binding = _bindingParser.LoadClass(viewData.Binding, workflow.Solution);

            foreach (var tabData in viewData.Tabs)
            {
                // Tabs keep the order of viewData.Tabs. Each call may also append an output to
                // view.Outputs.
                view.Tabs.Add(LoadTab(tabData, view));
            }

            _customPropertiesParser.LoadCustomProperties(view, viewData);

            return view;
        }

        /// <summary>
        /// Builds one Tab owned by tabBar. The initializer sets Mode through LoadMode, and the
        /// output check below reads it.
        /// </summary>
        internal Tab LoadTab(TabData tabData, TabBar tabBar)
        {
            var tab = new Tab(tabBar)
            {
                Id = tabData.Id,
                Name = tabData.Name,
                Mode = LoadMode(tabData),
                TabIcon = _iconParser.LoadIcon(tabData.Icon, tabData.IconFont),
                ChildList = _attributeParser.LoadComplexAttribute(tabData.Attribute, tabBar.Solution, tabBar.Binding)
            };

            // An output needs both conditions: a non-null child list and Attribute mode. A
            // FormReference tab with a resolvable attribute adds nothing, and so does an Attribute
            // tab whose attribute resolves to null.
            if (tab.ChildList != null && tab.Mode == TabMode.Attribute)
            {
                tabBar.Outputs.Add(new solroFen.Studio.Mobile.Entities.Output(tab, "attribute", Translations.TabOrPageOutputDescription, PortType.ComplexAttribute));
            }

            _customPropertiesParser.LoadCustomProperties(tab, tabData);

            return tab;
        }

        /// <summary>
        /// This method only exists because of backwards compatibility where the mode did not exist yet and can be removed in Version 2.14
        /// </summary>
        [Obsolete("This method only exists because of backwards compatibility where the mode did not exist yet and can be removed in Version 2.14", false)]
        private static TabMode LoadMode(TabData tabData)
        {
            // True only for a non-null attribute with at least one character, so both null and ""
            // count as no attribute.
            bool hasAttribute = tabData.Attribute is { Length: > 0 };

            // When no mode is stored, it is inferred from the attribute. For example, Mode null
            // with Attribute "" gives FormReference, and Mode null with a non-empty attribute
            // gives Attribute.
            if (!tabData.Mode.HasValue)
            {
                return hasAttribute ? TabMode.Attribute : TabMode.FormReference;
            }

            // A stored mode wins even when it disagrees with the attribute. A stored FormReference
            // with a non-empty attribute stays FormReference.
            return (TabMode)tabData.Mode.Value;
        }

        internal TabBarData SaveTabBar(TabBar view)
        {
            var viewData = new TabBarData();

            _mobileViewParser.SaveMobileView(view, viewData);

            viewData.Binding = _bindingParser.SaveClass(view.Binding);

            foreach (var tab in view.Tabs)
            {
                viewData.Tabs.Add(SaveTab(tab));
            }

            // Custom properties are written after the tabs, mirroring the order LoadTabBar reads
            // them.
            _customPropertiesParser.SaveCustomProperties(view, viewData);

            return viewData;
        }

        internal TabData SaveTab(Tab tab)
        {
            var tabData = new TabData
            {
                Id = tab.Id,
                Name = tab.Name,
                Mode = (int)tab.Mode,
                Icon = _iconParser.SaveIcon(tab.TabIcon),
                IconFont = _iconParser.SaveIconFont(tab.TabIcon),
                Attribute = _attributeParser.SaveComplexAttribute(tab.ChildList)
            };

            _customPropertiesParser.SaveCustomProperties(tab, tabData);

            return tabData;
        }
    }
}
