/*
 * Exports a TreeView as a JSON view of type "tree" with its title and menu, then adds its custom
 * properties. No slots are set.
 */
using solroFen.Studio.Mobile.Json;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Export.Workflow.Views
{
    internal class TreeViewExporter
    {
        private readonly MenuExporter _menuExporter;
        private readonly CustomPropertyExporter _customPropertyExporter;

        public TreeViewExporter(
            MenuExporter menuExporter,
            CustomPropertyExporter customPropertyExporter)
        {
            _menuExporter = menuExporter;
            _customPropertyExporter = customPropertyExporter;
        }

        internal solroFen.Studio.Mobile.Json.TreeView Export(solroFen.Studio.Mobile.Entities.TreeView treeView)
        {
            // Unlike tab bars, wizards and tile groups, this view exports no input or output
            // slots.
            var outView = new solroFen.Studio.Mobile.Json.TreeView()
            {
                Type = "tree",
                Title = treeView.Title,
                Menu = _menuExporter.ExportMenu(treeView),
            };
            // Runs last, so custom properties go on a view that already has its type, title and
            // menu.
            _customPropertyExporter.ExportCustomProperties(treeView, outView);

            return outView;
        }
    }
}
