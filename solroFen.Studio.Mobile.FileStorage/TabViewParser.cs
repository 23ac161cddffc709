/*
 * Converts between a TabBar entity and the TabViewData shape, with TabData entries for the tabs.
 * Loading fills shared view fields, resolves the binding, and then builds the tabs, each of which
 * reads that binding. Any tab whose attribute resolves to a non-null child list adds an
 * "attribute" output, whatever its mode. Saving writes ids, names, icons and attributes but never
 * sets Mode, so the mode of a tab read back depends on what TabData holds by itself.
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
    [Obsolete("This class is deprecated since version 2.5. It will be removed in Version 2.11. Use the new class TabBarParser instead.", false)]
    internal class TabViewParser
    {
        /// <summary>
        /// Resolves the bar's binding class on load and turns it back into stored form on save.
        /// </summary>
        private readonly ClassParser _bindingParser = new();
        private readonly AttributeParser _attributeParser = new();
        private readonly IconParser _iconParser = new();
        private readonly MobileViewParser _mobileViewParser = new();
        private readonly CustomPropertiesParser _customPropertiesParser = new();

        internal TabBar LoadTabBar(TabViewData viewData, Workflow workflow)
        {
            var view = new TabBar(workflow);

            _mobileViewParser.LoadMobileView(view, viewData);

            // Must precede the tab loop, because LoadTab resolves each tab's attribute against
            // tabBar.Binding.
            view.Binding = _bindingParser.LoadClass(viewData.Binding, workflow.Solution);

            foreach (var tabData in viewData.Tabs)
            {
                // Tabs are added in the order of viewData.Tabs. Each call may append to
                // view.Outputs.
                view.Tabs.Add(LoadTab(tabData, view));
            }

            _customPropertiesParser.LoadCustomProperties(view, viewData);

            return view;
        }

        /// <summary>
        /// Private and called only from LoadTabBar. The tab's mode is computed here but only stored
        /// on the tab.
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

            // Only a non-null child list is checked and the mode computed above is not consulted.
            // A tab in FormReference mode with a resolvable attribute therefore still adds an
            // output.
            if (tab.ChildList != null)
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
            // Non-null and non-empty only. Null and "" both count as absent.
            bool hasAttribute = tabData.Attribute is { Length: > 0 };

            // With no stored mode, a non-empty attribute gives Attribute and anything else gives
            // FormReference.
            if (!tabData.Mode.HasValue)
            {
                return hasAttribute ? TabMode.Attribute : TabMode.FormReference;
            }

            // A stored mode is used as is, even if it disagrees with the attribute.
            return (TabMode)tabData.Mode.Value;
        }

        internal TabViewData SaveTabBar(TabBar view)
        {
            var viewData = new TabViewData();

            _mobileViewParser.SaveMobileView(view, viewData);

            viewData.Binding = _bindingParser.SaveClass(view.Binding);

            foreach (var tab in view.Tabs)
            {
                viewData.Tabs.Add(SaveTab(tab));
            }

            // Custom properties are written after the tabs, mirroring the load order.
            _customPropertiesParser.SaveCustomProperties(view, viewData);

            return viewData;
        }

        private TabData SaveTab(Tab tab)
        {
            // Mode is not assigned, so the entity's mode is not written into this data. On reload,
            // LoadMode infers it from the attribute whenever Mode has no value.
            var tabData = new TabData
            {
                Id = tab.Id,
                Name = tab.Name,
                Icon = _iconParser.SaveIcon(tab.TabIcon),
                IconFont = _iconParser.SaveIconFont(tab.TabIcon),
                Attribute = _attributeParser.SaveComplexAttribute(tab.ChildList)
            };

            _customPropertiesParser.SaveCustomProperties(tab, tabData);

            return tabData;
        }
    }
}
