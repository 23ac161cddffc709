/*
 * Creates, reorders and deletes the buttons of a workflow's context menus. Creating and moving an
 * item registers an undo unit. The unit's action calls a sibling method that applies the inverse
 * change, and that method registers its own unit in turn, so every undo step can itself be
 * reversed. Item creations, removals and moves are logged against the menu or button. Whole menus
 * and deletion of single items are passed to the shared remover.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Undo;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using Translations = solroFen.Studio.Web.Routines.Properties.Translations;

namespace solroFen.Studio.Web.Routines.Managers
{
    internal class ContextMenuManager : IContextMenuManager
    {
        private readonly IWorkflowItemCreator _creator;
        private readonly IWorkflowItemRemover _remover;
        private readonly INamingScopeManager _namingScopeManager;
        private readonly IWorkflowLogger _logger;

        public ContextMenuManager(
            IWorkflowItemCreator creator,
            IWorkflowItemRemover remover,
            INamingScopeManager namingScopeManager,
            IWorkflowLogger logger)
        {
            _creator = creator;
            _remover = remover;
            _namingScopeManager = namingScopeManager;
            _logger = logger;
        }

        /// <summary>
        /// Builds a new root menu that already holds one button. The button gets its scoped name
        /// from the "MenuItem" base once it sits in the menu. No undo unit is registered here.
        /// </summary>
        public ContextMenu CreateContextMenu(Core.Entities.Workflow.Workflow workflow, Point position)
        {
            var contextMenu = _creator.CreateRootItem<ContextMenu>(workflow, position, nameof(ContextMenu));
            var menuItem = new Button(contextMenu);
            contextMenu.MenuItems.Add(menuItem);
            menuItem.Name = _namingScopeManager.ApplyNamingScope(menuItem, "MenuItem");

            return contextMenu;
        }

        public void DeleteContextMenu(ContextMenu contextMenu)
        {
            _remover.Remove(contextMenu);
        }

        /// <summary>
        /// Unlike CreateContextMenu, this registers an undo unit whose action takes the button out
        /// again through RemoveContextMenuItemInternal.
        /// </summary>
        public Button CreateContextMenuItem(ContextMenu contextMenu)
        {
            var button = new Button(contextMenu);
            contextMenu.MenuItems.Add(button);
            button.Name = _namingScopeManager.ApplyNamingScope(button, "MenuItem");

            // Allow undo of item creation
            contextMenu.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateContextMenuItem, () =>
            {
                RemoveContextMenuItemInternal(button, contextMenu);
            }));

            _logger.Log(
                contextMenu, 
                $"Created new context menu item '{button}' for context menu '{contextMenu}'.");

            return button;
        }

        /// <summary>
        /// This is the inverse of AddContextMenuItemInternal. Both keep the same Button instance,
        /// so repeated undo and redo move one object in and out of the menu rather than creating
        /// new buttons.
        /// </summary>
        private void RemoveContextMenuItemInternal(Button button, ContextMenu contextMenu)
        {
            contextMenu.MenuItems.Remove(button);

            // Allow redo of item creation
            contextMenu.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateContextMenuItem, () =>
            {
                AddContextMenuItemInternal(button, contextMenu);
            }));

            _logger.Log(
                button, 
                $"Removed context menu item '{button}' from context menu '{contextMenu}'.");
        }

        private void AddContextMenuItemInternal(Button button, ContextMenu contextMenu)
        {
            contextMenu.MenuItems.Add(button);

            // Allow undo of item creation
            contextMenu.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateContextMenuItem, () =>
            {
                RemoveContextMenuItemInternal(button, contextMenu);
            }));

            _logger.Log(
                button,
                $"Added context menu item '{button}' to context menu '{contextMenu}'.");
        }

        /// <summary>
        /// Equal or out-of-range indices return before anything is recorded, so a rejected move
        /// leaves no undo unit and no log entry. The undo unit re-enters this method with the
        /// indices swapped. For example, moving 0 to 2 in a three-item menu is undone by moving 2
        /// to 0, and that call registers its own unit.
        /// </summary>
        public void MoveContextMenuItem(ContextMenu contextMenu, int oldIndex, int newIndex)
        {
            // If nothing changes return
            if (oldIndex == newIndex) return;
            if (oldIndex < 0 || oldIndex >= contextMenu.MenuItems.Count) return;
            if (newIndex < 0 || newIndex >= contextMenu.MenuItems.Count) return;

            // Allow undo of item move
            contextMenu.Workflow.UndoManager.Add(new UndoUnit(Translations.MoveContextMenuItem, () =>
            {
                MoveContextMenuItem(contextMenu, newIndex, oldIndex);
            }));

            // The item is read before the move so that the log names the item that actually moved.
            var item = contextMenu.MenuItems[oldIndex];
            contextMenu.MenuItems.Move(oldIndex, newIndex);

            _logger.Log(
                contextMenu, 
                $"Moved menu item '{item}' in context menu '{contextMenu}' from position {oldIndex} to position {newIndex}.");
        }

        public void DeleteContextMenuItem(Button button)
        {
            _remover.Remove(button);
        }
    }
}
