/*
 * Registers two entries in the menu it is given and returns that same menu. The add-attribute
 * entry is visible only for a single selected class row, and its test reads the explorer's
 * selection each time it is evaluated. The delete entry is always visible.
 */
using System.Linq;
using solroFen.Studio.Core.DomainExplorer.Properties;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Menus;

namespace solroFen.Studio.Core.DomainExplorer;

// Builds the context menu for the class explorer.
internal class ContextMenuBuilder(DomainExplorerViewModel explorer)
{
    internal MenuManager Build(MenuManager contextMenu)
    {
        BuildAddMenu(contextMenu);
        return contextMenu;
    }

    private void BuildAddMenu(MenuManager contextMenu)
    {
        // Selecting an attribute, several rows or nothing hides this entry.
        contextMenu.RegisterMenu(
            id: "ClassExplorer.Add.Attribute",
            title: Translations.MenuAttribute,
            commandId: "Pit.Studio.ClassExplorer.AddAttribute",
            icon: "AttributeIcon",
            group: "0_Add",
            when: ctx =>
                explorer.SelectedElements.Count() == 1 && explorer.SelectedElements.FirstOrDefault() is DomainClassViewModel);

        contextMenu.RegisterMenu(
            id: "ClassExplorer.Delete",
            title: Translations.MenuDelete,
            commandId: "Pit.Studio.Delete",
            icon: "DeleteIcon",
            group: "7_CopyPaste", 
            priority: 300,
            when: _ => true);
    }
}
