/*
 * Exports a TextView as a JSON view of type "text" with its title and menu, then adds its custom
 * properties. It sets no slots.
 */
using solroFen.Studio.Mobile.Json;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Export.Workflow.Views
{
    internal class TextViewExporter
    {
        private readonly MenuExporter _menuExporter;
        private readonly CustomPropertyExporter _customPropertyExporter;

        public TextViewExporter(
            MenuExporter menuExporter,
            CustomPropertyExporter customPropertyExporter)
        {
            _menuExporter = menuExporter;
            _customPropertyExporter = customPropertyExporter;
        }

        internal solroFen.Studio.Mobile.Json.TextView Export(solroFen.Studio.Mobile.Entities.TextView textView)
        {
            // No input or output slots are set here, so ports on a TextView do not appear in the
            // output.
            var outView = new solroFen.Studio.Mobile.Json.TextView()
            {
                Type = "text",
                Title = textView.Title,
                Menu = _menuExporter.ExportMenu(textView)
            };
            // Runs last, so custom properties are added to a view that already has its type, title
            // and menu.
            _customPropertyExporter.ExportCustomProperties(textView, outView);

            return outView;
        }
    }
}
