/*
 * Manages context menus placed in a workflow: menus are created at a position and deleted, and
 * their items are added, reordered by index and deleted.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Contract.Managers;

public interface IContextMenuManager
{
    ContextMenu CreateContextMenu(Workflow workflow, Point position);

    void DeleteContextMenu(ContextMenu contextMenu);

    /// <summary>
    /// Returns the new item as a Button, the same type the button manager names, styles and gives
    /// icons to.
    /// </summary>
    Button CreateContextMenuItem(ContextMenu contextMenu);

    void MoveContextMenuItem(ContextMenu contextMenu, int oldIndex, int newIndex);

    void DeleteContextMenuItem(Button button);
}
