/*
 * Adds the menu editor's two context-menu entries, one creating a menu item and one deleting, to
 * the given MenuManager, then returns that same instance.
 */
using solroFen.Studio.Core.Menus;
using solroFen.Studio.Core.Contract.Context;

namespace solroFen.Studio.Web.MenuEditor;

internal class ContextMenuBuilder
{
    #region Constructors

    public ContextMenuBuilder()
    {
    }

    #endregion

    #region Methods

    internal MenuManager Build(MenuManager contextMenu)
    {
        // This command id must stay equal to the one MenuEditorComponent registers for
        // CreateMenuItemCommand.
        contextMenu.RegisterMenu("MenuEditor.CreateMenuItem", Resources.Translations.AddNewMenuItemAccessText, "Pit.Studio.Web.CreateMenuItem", null, "MenuItemIcon", "1_Add", priority: 1);
        contextMenu.RegisterMenu("MenuEditor.Delete", Resources.Translations.DeleteAccessText, "Pit.Studio.Delete", null, "DeleteIcon", "7_Delete", priority: 300);

        return contextMenu;
    }

    #endregion
}
