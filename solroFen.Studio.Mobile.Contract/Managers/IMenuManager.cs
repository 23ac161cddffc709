/*
 * Declares how a menu item is placed on or removed from a workflow canvas, and how its tiles are
 * created, reordered by index and deleted.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

public interface IMenuManager
{
    // Creation and deletion
    Menu CreateMenu(Workflow workflow, Point position);
    void DeleteMenu(Menu menu);

    // Tile
    Tile CreateTile(Menu menu);
    void MoveTile(Menu menu, int oldIndex, int newIndex);
    void DeleteTile(Tile tile);
}
