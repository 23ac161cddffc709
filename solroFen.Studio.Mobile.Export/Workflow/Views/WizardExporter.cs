/*
 * Exports a Wizard as a "wizard" JSON view. Its pages become children with ids taken from their
 * position, and each page points to the view that follows it in the workflow, found through
 * ExportLocator. Custom properties go on each page and then on the wizard itself.
 */
using System;
using solroFen.Studio.Mobile.Json;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Export.Workflow.Views
{
    internal class WizardExporter
    {
        private readonly ExportLocator _locator;
        private readonly MenuExporter _menuExporter;
        private readonly PortExporter _portExporter;
        private readonly CustomPropertyExporter _customPropertyExporter;

        public WizardExporter(
            ExportLocator locator,
            MenuExporter menuExporter,
            PortExporter portExporter,
            CustomPropertyExporter customPropertyExporter)
        {
            _locator = locator;
            _menuExporter = menuExporter;
            _portExporter = portExporter;
            _customPropertyExporter = customPropertyExporter;
        }


        public solroFen.Studio.Mobile.Json.Wizard Export(solroFen.Studio.Mobile.Entities.Wizard view)
        {
            // ShowProgress is the inverse of HideProgress, so a wizard hides its progress only
            // when HideProgress is true.
            var outView = new solroFen.Studio.Mobile.Json.Wizard()
            {
                Type = "wizard",
                Title = view.Title,
                InSlots = _portExporter.ExportInputs(view),
                OutSlots = _portExporter.ExportOutputs(view),
                ShowProgress = !view.HideProgress,
                Menu = _menuExporter.ExportMenu(view),
            };

            // Pages are numbered from 0 in list order, so the page ids follow the order of Pages.
            int id = 0;
            foreach (var page in view.Pages)
            {
                outView.Children.Add(ExportPage(page, id));
                id++;
            }

            _customPropertyExporter.ExportCustomProperties(view, outView);

            return outView;
        }

        /// <summary>
        /// Builds one page from its name, its linked view and its output slots. A page has no input
        /// slots of its own.
        /// </summary>
        private Json.Page ExportPage(solroFen.Studio.Mobile.Entities.Page page, int index)
        {
            var outView = new Json.Page()
            {
                Id = index,
                Name = page.Name,
                View = ExportChildView(page),
                OutSlots = _portExporter.ExportOutputs(page)
            };
            _customPropertyExporter.ExportCustomProperties(page, outView);

            return outView;
        }

        /// <summary>
        /// Locates the workflow item after the page and returns "workflow:view" for it, or null
        /// when that item is not a MobileView.
        /// </summary>
        private string ExportChildView(solroFen.Studio.Mobile.Entities.Page page)
        {
            var next = _locator.LocateNextWorkflowItem(page);
            var view = (next.Item as MobileView);
            if (view == null)
            {
                return null;
            }

            // Uses the view's string form, the same formatting the tab bar uses for its tabs.
            return $"{view.Workflow}:{view}";
        }
    }
}
