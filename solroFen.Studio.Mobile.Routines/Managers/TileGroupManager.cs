/*
 * Edits tile groups and their tiles inside a workflow. Creating groups, setting the column count,
 * renaming, setting icons and deleting go through the injected creator, modifier and remover.
 * Adding, removing and reordering tiles inside a group works directly on the group's Tiles
 * collection; each of these steps pushes its own inverse onto the workflow's undo manager and
 * writes a log entry. Each inverse calls back into AddTile, RemoveTile or MoveTile, which pushes
 * the next inverse in turn, so repeated undos switch back and forth between the two states.
 */
using System;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Undo;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Routines.Properties;

namespace solroFen.Studio.Mobile.Routines.Managers;

/// <summary>
/// Implementation of the <see cref="ITileGroupManager"/>.
/// </summary>
/// <param name="creator">The workflow item creator.</param>
/// <param name="modifier">The workflow item modifier.</param>
/// <param name="remover">The workflow item remover.</param>
/// <param name="namingScopeManager">Applies naming scopes to workflow items.</param>
/// <param name="broker">The used <see cref="IMessageBroker"/>.</param>
/// <param name="logger">Logs messages from this manager.</param>
internal class TileGroupManager(IWorkflowItemCreator creator, IWorkflowItemModifier modifier, IMobileWorkflowItemRemover remover,
    INamingScopeManager namingScopeManager, IMessageBroker broker, IWorkflowLogger logger) : ITileGroupManager
{
    private readonly IWorkflowItemCreator _creator = creator;
    private readonly IWorkflowItemModifier _modifier = modifier;
    private readonly IMobileWorkflowItemRemover _remover = remover;
    private readonly INamingScopeManager _namingScopeManager = namingScopeManager;
    private readonly IMessageBroker _broker = broker;
    private readonly IWorkflowLogger _logger = logger;

    /// <inheritdoc/>
    public TileGroup CreateTileGroup(Workflow workflow, Point position)
    {
        TileGroup tileGroup = _creator.CreateRootItem<TileGroup>(workflow, position, "TileGroup");
        // A new group starts with exactly one tile. The tile is added to the group before its name
        // is applied, and this method adds no undo unit of its own for it.
        Tile tile = new(tileGroup);
        tileGroup.Tiles.Add(tile);
        tile.Name = _namingScopeManager.ApplyNamingScope(tile, "Tile");
        return tileGroup;
    }

    /// <inheritdoc/>
    public void SetColumnCount(TileGroup tileGroup, int count)
    {
        // Values below one are ignored silently, so 0 or -3 leave ColumnCount unchanged and no
        // modifier call is made.
        if (count < 1)
            return;
        _modifier.SetValue(tileGroup, nameof(TileGroup.ColumnCount), count);
    }

    /// <inheritdoc/>
    public void DeleteTileGroup(TileGroup tileGroup)
    {
        _remover.Remove(tileGroup);
    }

    /// <inheritdoc/>
    public Tile CreateTile(TileGroup tileGroup)
    {
        Tile tile = new(tileGroup);
        tileGroup.Tiles.Add(tile);
        tile.Name = _namingScopeManager.ApplyNamingScope(tile, "Tile");

        // Undoing calls RemoveTile, which then pushes an AddTile unit, so a later undo restores
        // the same tile instance with its name.
        tileGroup.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateTile, () => RemoveTile(tileGroup, tile)));

        _logger.Log(tileGroup, $"Created new tile '{tile}' for tile group '{tileGroup}'.");
        return tile;
    }

    /// <summary>
    /// Only reached as the inverse of RemoveTile; it re-appends the tile at the end of the
    /// collection.
    /// </summary>
    private void AddTile(TileGroup tileGroup, Tile tile)
    {
        tileGroup.Tiles.Add(tile);
        tileGroup.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateTile, () => RemoveTile(tileGroup, tile)));
        _logger.Log(tileGroup, $"Added tile '{tile}' to tile group '{tileGroup}'.");
    }

    /// <summary>
    /// Only reached as the inverse of CreateTile or AddTile. Unlike DeleteTile, it skips the
    /// remover and takes the tile out of the collection directly, then raises the removed message.
    /// </summary>
    private void RemoveTile(TileGroup tileGroup, Tile tile)
    {
        tileGroup.Tiles.Remove(tile);
        tileGroup.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateTile, () => AddTile(tileGroup, tile)));
        _broker.Raise(new WorkflowItemsRemovedMessage([tile]));

        _logger.Log(tileGroup, $"Removed tile '{tile}' from tile group '{tileGroup}'.");
    }

    /// <inheritdoc/>
    public void RenameTile(Tile tile, string text)
    {
        _modifier.Rename(tile, text);
    }

    /// <inheritdoc/>
    public void SetIcon(Tile tile, FontAwesomeIcon icon)
    {
        _modifier.SetValue(tile, nameof(Tile.TileIcon), icon);
    }

    /// <inheritdoc/>
    public void MoveTile(TileGroup tileGroup, int oldIndex, int newIndex)
    {
        // An equal index pair returns before any undo unit is recorded.
        if (oldIndex == newIndex)
            return;

        // Both indexes must lie in [0, Count); out-of-range calls are ignored, not thrown.
        if (oldIndex < 0 || oldIndex >= tileGroup.Tiles.Count)
            return;

        if (newIndex < 0 || newIndex >= tileGroup.Tiles.Count)
            return;

        // The tile is read before Move so that the log names the tile that was actually moved.
        Tile tile = tileGroup.Tiles[oldIndex];
        tileGroup.Tiles.Move(oldIndex, newIndex);
        // The inverse swaps the indexes. For example, moving 0 to 2 records a move from 2 to 0,
        // and running that re-enters this method, which records 0 to 2 again.
        tileGroup.Workflow.UndoManager.Add(new UndoUnit(Translations.MoveTile, () => MoveTile(tileGroup, newIndex, oldIndex)));
        _logger.Log(tileGroup, $"Moved tile '{tile}' in tile group '{tileGroup}' from position {oldIndex} to position {newIndex}.");
    }

    /// <inheritdoc/>
    public void DeleteTile(Tile tile)
    {
        _remover.Remove(tile);
    }
}
