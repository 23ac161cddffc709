/*
 * Declares a tile group's life cycle and column count, and the management of its tiles, which can
 * be created, renamed, given an icon, moved by index and deleted.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

public interface ITileGroupManager
{
    // Creation and deletion
    TileGroup CreateTileGroup(Workflow workflow, Point position);
    void SetColumnCount(TileGroup tileGroup, int count);
    void DeleteTileGroup(TileGroup tileGroup);

    // Tile
    Tile CreateTile(TileGroup tileGroup);
    void RenameTile(Tile tile, string text);
    void SetIcon(Tile tile, FontAwesomeIcon icon);
    void MoveTile(TileGroup tileGroup, int oldIndex, int newIndex);
    void DeleteTile(Tile tile);
}
