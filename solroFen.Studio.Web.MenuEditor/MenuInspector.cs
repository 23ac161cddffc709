/*
 * Connects the menu editor to the generic inspector. Renaming is always offered and is sent to the
 * editor for menu objects, and deletion is handed to the editor's own Delete.
 */
using System.Collections.Generic;
using System.Linq;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Selection;

namespace solroFen.Studio.Web.MenuEditor;

internal class MenuInspector : Inspector
{
    private readonly MenuEditorViewModel _menuEditorViewModel;
    public MenuInspector(MenuEditorViewModel menuEditorViewModel)
    {
        _menuEditorViewModel = menuEditorViewModel;
    }

    public override bool CanRename => true;
    /// <summary>
    /// Ignores the passed inspectables and checks the editor's selection. When nothing is selected,
    /// SelectedElements holds only the menu, so deletion is refused.
    /// </summary>
    protected override bool CanDelete(IEnumerable<IInspectable> inspectables) => _menuEditorViewModel.SelectedElements.Any() && _menuEditorViewModel.SelectedElements.FirstOrDefault() is not MenuViewModel;
    /// <summary>
    /// Deletes the editor's whole current selection, whatever was passed in.
    /// </summary>
    protected override void Delete(IEnumerable<IInspectable> inspectables) => _menuEditorViewModel.Delete();
    public override void Rename(IInspectable element, string newName)
    {
        if (element is MenuObjectViewModel menuItem)
            _menuEditorViewModel.Rename(menuItem, newName);
        else
            base.Rename(element, newName);
    }
}
