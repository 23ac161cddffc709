using System.Linq;
using solroFen.Studio.Core.ClassExplorer.Resources;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Menus;

namespace solroFen.Studio.Core.ClassExplorer;

// Builds the context menu for the class explorer.
internal class ContextMenuBuilder(DomainExplorerViewModel explorer)
{
    /// <summary>
    /// Menus are registered on the instance passed in, and that same instance is returned.
    /// </summary>
    internal MenuManager Build(MenuManager contextMenu)
    {
        BuildAddMenu(contextMenu);
        return contextMenu;
    }

    private void BuildAddMenu(MenuManager contextMenu)
    {
        // Shown only when exactly one element is selected and that element is a class.
        contextMenu.RegisterMenu(
            id: "ClassExplorer.Add.Attribute",
            path: Translations.MenuAttribute,
            command: "Pit.Studio.ClassExplorer.AddAttribute",
            iconId: "AttributeIcon",
            placement: "0_Add",
            visibilityGuard: ctx =>
                explorer.SelectedElements.Count() == 1 && explorer.SelectedElements.FirstOrDefault() is DomainClassViewModel);

        // Delete is offered whatever the selection, even when it is empty.
        contextMenu.RegisterMenu(
            id: "ClassExplorer.Delete",
            path: Translations.MenuDelete,
            command: "Pit.Studio.Delete",
            iconId: "DeleteIcon",
            placement: "7_CopyPaste", 
            order: 300,
            visibilityGuard: _ => true);
    }
}
