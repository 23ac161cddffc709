/*
 * Exports a TabBar view as a "tabbed" JSON view. Each tab becomes a child with a position-based
 * id, an icon, and a reference to the view that follows the tab in the workflow, found through
 * ExportLocator. Custom properties are added to every tab and then to the whole view.
 */
using solroFen.Studio.Mobile.Json;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Export.Workflow.Views
{
    internal class TabBarExporter
    {
        /// <summary>
        /// Used to follow the workflow from a tab to the view that the tab shows.
        /// </summary>
        private readonly ExportLocator _locator;
        private readonly IconExporter _iconExporter;
        private readonly MenuExporter _menuExporter;
        private readonly PortExporter _portExporter;
        private readonly CustomPropertyExporter _customPropertyExporter;

        public TabBarExporter(
            ExportLocator locator,
            IconExporter iconExporter,
            MenuExporter menuExporter,
            PortExporter portExporter,
            CustomPropertyExporter customPropertyExporter)
        {
            _locator = locator;
            _iconExporter = iconExporter;
            _menuExporter = menuExporter;
            _portExporter = portExporter;
            _customPropertyExporter = customPropertyExporter;
        }

        internal solroFen.Studio.Mobile.Json.TabBar Export(solroFen.Studio.Mobile.Entities.TabBar view)
        {
            var outView = new solroFen.Studio.Mobile.Json.TabBar()
            {
                Type = "tabbed",
                Title = view.Title,
                InSlots = _portExporter.ExportInputs(view),
                OutSlots = _portExporter.ExportOutputs(view),
                Menu = _menuExporter.ExportMenu(view)
            };

            // Ids come from the order of the tabs, starting at 0, so three tabs get ids 0, 1 and
            // 2. Reordering Tabs changes the ids.
            int id = 0;
            foreach (var tab in view.Tabs)
            {
                outView.Children.Add(ExportTab(tab, id));
                id++;
            }

            // Applied after all the tabs are added, so the view's custom properties go on a fully
            // populated object.
            _customPropertyExporter.ExportCustomProperties(view, outView);

            return outView;
        }

        /// <summary>
        /// Builds one tab from its name, its icon and its linked view. The tab gets output slots
        /// only, with no input slots.
        /// </summary>
        private solroFen.Studio.Mobile.Json.Tab ExportTab(solroFen.Studio.Mobile.Entities.Tab tab, int index)
        {
            var outView = new solroFen.Studio.Mobile.Json.Tab()
            {
                Id = index,
                Name = tab.Name,
                Icon = _iconExporter.ExportIcon(tab.TabIcon),
                View = ExportChildView(tab),
                OutSlots = _portExporter.ExportOutputs(tab)
            };
            _customPropertyExporter.ExportCustomProperties(tab, outView);

            return outView;
        }

        /// <summary>
        /// Returns a "workflow:view" reference to the item that comes after the tab, or null when
        /// that item is not a MobileView.
        /// </summary>
        private string ExportChildView(solroFen.Studio.Mobile.Entities.Tab tab)
        {
            var next = _locator.LocateNextWorkflowItem(tab);
            var view = (next.Item as MobileView);
            if (view == null)
            {
                return null;
            }

            // The view part uses the view's string form, so it matches the name used elsewhere
            // only if that form is the view's name.
            return $"{view.Workflow}:{view}";
        }
    }
}
