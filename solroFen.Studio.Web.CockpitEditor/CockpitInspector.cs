/*
 * Adapts the generic inspector to the cockpit editor. Renames of cockpit item view models go
 * through the editor, and other elements fall back to the base inspector. Deleting always acts on
 * the editor's own selection.
 */
using System.Collections.Generic;
using System.Linq;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Web.CockpitEditor.CockpitItems;

namespace solroFen.Studio.Web.CockpitEditor
{
    internal class CockpitInspector : Inspector
    {
        private readonly CockpitEditorViewModel _editor;

        public CockpitInspector(CockpitEditorViewModel editor)
        {
            _editor = editor;
        }

        public override bool CanRename => true;

        public override void Rename(IInspectable element, string newName)
        {
            if (element is CockpitItemViewModel item)
            {
                _editor.Rename(item, newName);
                return;
            }
            base.Rename(element, newName);
        }

        protected override bool CanDelete(IEnumerable<IInspectable> inspectables)
        {
            // Decides from the editor's current selection, not from the passed inspectables.
            // Deletion is refused when nothing is selected or when the first selected element is
            // the cockpit itself.
            return _editor.SelectedElements.Any() && _editor.SelectedElements.FirstOrDefault() is not CockpitViewModel;
        }

        protected override void Delete(IEnumerable<IInspectable> inspectables)
        {
            // Deletes whatever the editor has selected; the inspectables argument is not used.
            _editor.Delete();
        }
    }
}
