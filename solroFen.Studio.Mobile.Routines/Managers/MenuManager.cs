using System;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Undo;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Routines.Properties;

namespace solroFen.Studio.Mobile.Routines.Managers;

internal class MenuManager : IMenuManager
{
	private readonly IWorkflowItemCreator _creator;
	private readonly IMobileWorkflowItemRemover _remover;
	private readonly INamingScopeManager _namingScopeManager;
	private readonly IMessageBroker _broker;
	private readonly IWorkflowLogger _logger;

	/// <summary>
	///     Creates a new instance of <see cref="MenuManager" />.
	/// </summary>
	/// <param name="creator"><see cref="IWorkflowItemCreator" /> implementation to use.</param>
	/// <param name="remover">Implementation of <see cref="IMobileWorkflowItemRemover" /> to use.</param>
	/// <param name="namingScopeManager">
	///     <see cref="INamingScopeManager" /> implementation to use when applying a naming scope to
	///     created <see cref="WorkflowItem" />s.
	/// </param>
	/// <param name="broker">Implementation of <see cref="IMessageBroker" /> to use.</param>
	/// <param name="logger"><see cref="IWorkflowLogger" /> implementation to use.</param>
	public MenuManager(IWorkflowItemCreator creator, IMobileWorkflowItemRemover remover,
		INamingScopeManager namingScopeManager, IMessageBroker broker, IWorkflowLogger logger)
	{
		_creator = creator;
		_remover = remover;
		_namingScopeManager = namingScopeManager;
		_broker = broker;
		_logger = logger;
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentException"><paramref name="workflow" /> is already disposed.</exception>
	public Menu CreateMenu(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// Every new menu gets one tile at once, so a created menu never starts with an empty tile
		// list.
		var menu = _creator.CreateRootItem<Menu>(workflow, position, "Menu");
		CreateTile(menu);

		return menu;
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="menu" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentException"><paramref name="menu" /> is not a child item of any workflow.</exception>
	public void DeleteMenu(Menu menu)
	{
		// Removal goes through the shared remover, so the menu's undo step and removed message
		// come from there, not from this class.
		_remover.Remove(menu);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="menu" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentException"><paramref name="menu" /> is not a child item of any workflow.</exception>
	public Tile CreateTile(Menu menu)
	{
		// The tile is added to the list before it is named, so the naming scope can see it as part
		// of the menu.
		var tile = new Tile(menu);
		menu.Tiles.Add(tile);
		tile.Name = _namingScopeManager.ApplyNamingScope(tile, "Tile");

		// Undoing the creation calls RemoveTile, which adds its own undo step that puts the same
		// tile instance back.
		menu.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateTile, () => { RemoveTile(tile, menu); }));
		_logger.Log(menu, $"Created new tile '{tile}' for menu '{menu}'.");

		return tile;
	}

	/// <summary>
	/// Re-adds an existing tile instance, used only as the undo of RemoveTile. It does not rename
	/// the tile, so a tile that is removed and then restored keeps its name.
	/// </summary>
	private void AddTile(Tile tile, Menu menu)
	{
		menu.Tiles.Add(tile);
		menu.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateTile, () => { RemoveTile(tile, menu); }));
		_logger.Log(tile, $"Added tile '{tile}' to menu '{menu}'.");
	}

	/// <summary>
	/// Detaches the tile and tells listeners it was removed. The undo step re-adds the same
	/// instance through AddTile, so undo and redo alternate between these two methods.
	/// </summary>
	private void RemoveTile(Tile tile, Menu menu)
	{
		menu.Tiles.Remove(tile);
		menu.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateTile, () => { AddTile(tile, menu); }));
		_broker.Raise(new WorkflowItemsRemovedMessage(tile));
		_logger.Log(tile, $"Removed tile '{tile}' from menu '{menu}'.");
	}

	/// <inheritdoc />
	public void MoveTile(Menu menu, int oldIndex, int newIndex)
	{
		// A move onto the same index changes nothing, so no undo step or log entry is recorded.
		if (oldIndex == newIndex)
		{
			return;
		}

		// Out-of-range indices are ignored silently instead of throwing. Both indices must lie in
		// 0..Count-1 of the current list.
		if (oldIndex < 0 || oldIndex >= menu.Tiles.Count)
		{
			return;
		}

		if (newIndex < 0 || newIndex >= menu.Tiles.Count)
		{
			return;
		}

		// The tile is read before the move so the log names the tile that actually moved.
		var tile = menu.Tiles[oldIndex];

		// move
		menu.Tiles.Move(oldIndex, newIndex);

		// Create undo step
		menu.Workflow.UndoManager.Add(new UndoUnit(Translations.MoveTile, () => { MoveTile(menu, newIndex, oldIndex); }));
		// The undo moves it back with the indices swapped. For example, in [A,B,C] a move from 0
		// to 2 gives [B,C,A], and undoing moves from 2 to 0, giving [A,B,C] again.
		_logger.Log(menu, $"Moved tile '{tile}' in menu '{menu}' from position {oldIndex} to position {newIndex}.");
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="tile" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentException"><paramref name="tile" /> is not a child item of any workflow.</exception>
	public void DeleteTile(Tile tile)
	{
		// Deletion is handed to the shared remover, like DeleteMenu.
		_remover.Remove(tile);
	}
}
