/*
 * Edits a grid workflow item: its cells, its layouts (a Default one and an optional Small one),
 * and each layout's rows and columns. Structural changes are made directly on the entity
 * collections. Each one adds an undo unit to the workflow's undo manager, and that unit's action
 * performs the inverse. The inverse methods add their own opposite unit in turn, so each reversal
 * leaves a unit that re-applies the change. Property changes and deletions go to the shared
 * modifier and remover instead. Each cell holds one position per layout, so adding or removing the
 * Small layout also adds or removes the matching position in every cell.
 */
using System.Collections.Generic;
using System.Linq;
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

internal class GridManager : IGridManager
{
    private readonly IMobileWorkflowItemRemover _remover;
    private readonly IWorkflowItemCreator _creator;
    private readonly IWorkflowItemModifier _modifier;
    private readonly INamingScopeManager _namingScopeManager;
    private readonly IMessageBroker _broker;
    private readonly IWorkflowLogger _logger;

    public GridManager(IWorkflowItemCreator creator, IWorkflowItemModifier modifier, IMobileWorkflowItemRemover remover, INamingScopeManager namingScopeManager,
        IMessageBroker broker, IWorkflowLogger logger)
    {
        _creator = creator;
        _modifier = modifier;
        _remover = remover;
        _namingScopeManager = namingScopeManager;
        _broker = broker;
        _logger = logger;
    }

    /// <summary>
    /// Builds a grid with one active Default layout of one row and one column, plus one cell. The
    /// layout must exist before CreateCell runs, because CreateCell gives the new cell positions
    /// only for layouts already in grid.Layouts; in the other order the first cell would have none.
    /// </summary>
    public Grid CreateGrid(Core.Entities.Workflow.Workflow workflow, Core.Contract.Point position)
    {
        var grid = _creator.CreateRootItem<Grid>(workflow, position, "Grid");
        var defaultLayout = CreateDefaultLayout(grid);
        grid.ActiveLayout = defaultLayout;
        CreateCell(grid);
        return grid;
    }

    public void SetActiveLayout(Grid grid, Layout layout)
    {
        _modifier.SetValue(grid, "ActiveLayout", layout);
    }

    public void DeleteGrid(Grid grid)
    {
        _remover.Remove(grid);
    }

    /// <summary>
    /// Adds a new cell, named through the naming scope, with a position for every layout of the
    /// grid, and registers RemoveCell as its undo.
    /// </summary>
    public Cell CreateCell(Grid grid)
    {
        var cell = new Cell(grid);
        grid.Cells.Add(cell);
        cell.Name = _namingScopeManager.ApplyNamingScope(cell, "Cell");

        using var enumerator = grid.Layouts.GetEnumerator();

        while (enumerator.MoveNext())
        {
            var layout = enumerator.Current;

            // Skips any layout the cell already has a position for, so this loop adds at most one
            // position per layout. For example, a grid with Default and Small layouts gives the
            // cell two positions, named "Default" and "Small".
            if (cell.Positions.Any(p => p.Layout == layout))
                continue;

            cell.Positions.Add(new LayoutPosition(cell, layout) { Name = layout.Name });
        }

        grid.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateCell, () => RemoveCell(cell, grid)));
        _logger.Log(grid, $"Created new cell '{cell}' for grid '{grid}'.");

        return cell;
    }

    /// <summary>
    /// Puts back a cell that RemoveCell took out, keeping its existing positions, and registers
    /// RemoveCell again so the change can be reversed once more.
    /// </summary>
    private void AddCell(Cell cell, Grid grid)
    {
        grid.Cells.Add(cell);
        grid.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateCell, () => RemoveCell(cell, grid)));
        _logger.Log(cell, $"Added cell '{cell}' to grid '{grid}'.");
    }

    /// <summary>
    /// Only takes the cell out of grid.Cells; the cell object and its positions stay intact so
    /// AddCell can restore it. User deletion goes through DeleteCell and the remover instead.
    /// </summary>
    private void RemoveCell(Cell cell, Grid grid)
    {
        grid.Cells.Remove(cell);
        grid.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateCell, () => AddCell(cell, grid)));
        // Tells subscribers that the cell left the workflow.
        _broker.Raise(new WorkflowItemsRemovedMessage([cell]));
        _logger.Log(cell, $"Removed cell '{cell}' from grid '{grid}'.");
    }

    public void RenameCell(Cell cell, string value)
    {
        _modifier.Rename(cell, value);
    }

    /// <summary>
    /// Returns without changing anything or registering undo when the indexes are equal or either
    /// one is outside 0..Count-1.
    /// </summary>
    public void MoveCell(Grid grid, int oldIndex, int newIndex)
    {
        if (oldIndex == newIndex) return;
        if (oldIndex < 0 || oldIndex >= grid.Cells.Count) return;
        if (newIndex < 0 || newIndex >= grid.Cells.Count) return;
        var cell = grid.Cells[oldIndex];

        grid.Cells.Move(oldIndex, newIndex);
        // The undo swaps the indexes. For example, moving 0→2 in three cells registers a move 2→0,
        // which puts the cell back at the front.
        grid.Workflow.UndoManager.Add(new UndoUnit(Translations.MoveCell, () => MoveCell(grid, newIndex, oldIndex)));
        _logger.Log(grid, $"Moved cell '{cell}' in grid '{grid}' from position {oldIndex} to position {newIndex}.");
    }

    public void DeleteCell(Cell cell)
    {
        _remover.Remove(cell);
    }

    private Layout CreateDefaultLayout(Grid grid)
    {
        var layout = new Layout(grid);
        layout.Name = "Default";
        layout.Type = LayoutType.Default;
        layout.Rows.Add(new LayoutRow(layout));
        layout.Columns.Add(new LayoutColumn(layout));
        grid.Layouts.Add(layout);
        return layout;
    }

    /// <summary>
    /// Does nothing if a Small layout already exists, so repeated calls create only one. Otherwise
    /// it adds a one-row, one-column Small layout and a Small position to each existing cell.
    /// </summary>
    public void CreateSmallLayout(Grid grid)
    {
        if (grid.Layouts.Any(l => l.Type == LayoutType.Small)) return;

        var layout = new Layout(grid);
        layout.Name = "Small";
        layout.Type = LayoutType.Small;
        layout.Rows.Add(new LayoutRow(layout));
        layout.Columns.Add(new LayoutColumn(layout));
        grid.Layouts.Add(layout);

        grid.Cells.ToList().ForEach(c =>
            c.Positions.Add(new LayoutPosition(c, layout) { Name = layout.Name }));

        grid.Workflow.UndoManager.Add(new UndoUnit(Translations.ChangeLayouts, () =>
                RemoveSmallLayout(grid, [layout], false)));
        _logger.Log(grid, $"Created layout '{layout}' for grid '{grid}'.");
    }

    public void RemoveSmallLayout(Grid grid)
    {
        // The list is materialized first because the removal loop changes grid.Layouts while
        // walking these layouts.
        var layouts = grid.Layouts.Where(l => l.Type == LayoutType.Small).ToList();
        if (layouts.Count == 0) return;
        // Captured before removal so the undo can make the Small layout active again.
        var isActive = grid.ActiveLayout?.Type == LayoutType.Small;
        RemoveSmallLayout(grid, layouts, isActive);
    }

    private void RemoveSmallLayout(Grid grid, IEnumerable<Layout> layouts, bool isActive)
    {
        foreach (var layout in layouts)
        {
            grid.Layouts.Remove(layout);

            foreach (var cell in grid.Cells)
            {
                // Removes only the first position tied to this layout in each cell.
                var position = cell.Positions.FirstOrDefault(p => p.Layout == layout);
                if (position != null)
                    cell.Positions.Remove(position);
            }
        }
        
        // Falls back to the first remaining layout, or null if none are left.
        if (isActive)
            grid.ActiveLayout = grid.Layouts.FirstOrDefault();

        // The undo re-adds the same layout objects and keeps the active flag.
        grid.Workflow.UndoManager.Add(new UndoUnit(Translations.ChangeLayouts, () =>
            AddSmallLayout(grid, layouts, isActive)));
        _logger.Log(grid, $"Removed small layout from grid '{grid}'.");
    }

    /// <summary>
    /// Re-adds removed Small layouts and gives each cell a new position object for them rather than
    /// the removed ones. It makes the first of them active when it was active before the removal.
    /// </summary>
    private void AddSmallLayout(Grid grid, IEnumerable<Layout> layouts, bool isActive)
    {
        foreach (var layout in layouts)
        {
            grid.Layouts.Add(layout);

            foreach (var cell in grid.Cells)
                cell.Positions.Add(new LayoutPosition(cell, layout) { Name = layout.Name });
        }
        
        if (isActive)
            grid.ActiveLayout = layouts.FirstOrDefault();
        
        grid.Workflow.UndoManager.Add(new UndoUnit(Translations.ChangeLayouts, () => RemoveSmallLayout(grid, layouts, isActive)));
        _logger.Log(grid, $"Added small layout to grid '{grid}'.");
    }

    /// <summary>
    /// The row, column and span setters hand the value to the modifier under the property name
    /// given as a string.
    /// </summary>
    public void SetRow(LayoutPosition layoutPosition, int row)
    {
        _modifier.SetValue(layoutPosition, "Row", row);
    }

    public void SetColumn(LayoutPosition layoutPosition, int column)
    {
        _modifier.SetValue(layoutPosition, "Column", column);
    }

    public void SetRowSpan(LayoutPosition layoutPosition, int rowSpan)
    {
        _modifier.SetValue(layoutPosition, "RowSpan", rowSpan);
    }

    public void SetColumnSpan(LayoutPosition layoutPosition, int columnSpan)
    {
        _modifier.SetValue(layoutPosition, "ColumnSpan", columnSpan);
    }

    public LayoutRow CreateRow(Layout layout)
    {
        var row = new LayoutRow(layout);
        layout.Rows.Add(row);
        layout.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateRow, () => RemoveRow(row, layout)));
        _logger.Log(layout, $"Created new row '{row}' for layout '{layout}' in grid '{layout.Grid}'.");
        return row;
    }

    /// <summary>
    /// Undo counterpart of RemoveRow; the Contains check stops a row from being added twice.
    /// </summary>
    private void AddRow(LayoutRow row, Layout layout)
    {
        if (layout.Rows.Contains(row)) return;
        layout.Rows.Add(row);
        layout.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateRow, () => RemoveRow(row, layout)));
        _logger.Log(layout, $"Added row '{row}' to layout '{layout}' in grid '{layout.Grid}'.");
    }

    /// <summary>
    /// Uses Remove's result, so a row that is not in the layout raises no message and registers no
    /// undo.
    /// </summary>
    private void RemoveRow(LayoutRow row, Layout layout)
    {
        if (!layout.Rows.Remove(row)) return;
        _broker.Raise(new WorkflowItemsRemovedMessage([row]));
        layout.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateRow, () => AddRow(row, layout)));
        _logger.Log(layout, $"Removed row '{row}' from layout '{layout}' in grid '{layout.Grid}'.");
    }

    public void SetRowHeight(LayoutRow layoutRow, string value)
    {
        _modifier.SetValue(layoutRow, "Name", value);
    }

    /// <summary>
    /// Same bounds checks and inverse-move undo as MoveCell, applied to the layout's rows.
    /// </summary>
    public void MoveRow(Layout layout, int oldIndex, int newIndex)
    {
        if (oldIndex == newIndex) return;
        if (oldIndex < 0 || oldIndex >= layout.Rows.Count) return;
        if (newIndex < 0 || newIndex >= layout.Rows.Count) return;
        var row = layout.Rows[oldIndex];

        layout.Rows.Move(oldIndex, newIndex);
        
        layout.Workflow.UndoManager.Add(new UndoUnit(Translations.MoveRow, () => MoveRow(layout, newIndex, oldIndex)));
        _logger.Log(layout, $"Moved row '{row}' in layout '{layout}' in grid '{layout.Grid}' from position {oldIndex} to position {newIndex}.");
    }

    public void DeleteRow(LayoutRow row)
    {
        _remover.Remove(row);
    }

    /// <summary>
    /// Columns mirror rows: create, re-add with a duplicate guard, remove with a message, and move
    /// with an index-swapping undo.
    /// </summary>
    public LayoutColumn CreateColumn(Layout layout)
    {
        var column = new LayoutColumn(layout);
        layout.Columns.Add(column);
        layout.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateColumn, () => RemoveColumn(column, layout)));
        _logger.Log(layout, $"Created new column '{column}' for layout '{layout}' in grid '{layout.Grid}'.");
        return column;
    }

    private void AddColumn(LayoutColumn column, Layout layout)
    {
        if (layout.Columns.Contains(column)) return;
        layout.Columns.Add(column);
        layout.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateColumn, () => RemoveColumn(column, layout)));
        _logger.Log(layout, $"Added column '{column}' to layout '{layout}' in grid '{layout.Grid}'.");
    }

    private void RemoveColumn(LayoutColumn column, Layout layout)
    {
        if (!layout.Columns.Remove(column)) return;
        _broker.Raise(new WorkflowItemsRemovedMessage([column]));
        layout.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateColumn, () => AddColumn(column, layout)));
        _logger.Log(layout, $"Removed column '{column}' from layout '{layout}' in grid '{layout.Grid}'.");
    }

    public void SetColumnWidth(LayoutColumn layoutColumn, string value)
    {
        _modifier.SetValue(layoutColumn, "Name", value);
    }

    public void MoveColumn(Layout layout, int oldIndex, int newIndex)
    {
        if (oldIndex == newIndex) return;
        if (oldIndex < 0 || oldIndex >= layout.Columns.Count) return;
        if (newIndex < 0 || newIndex >= layout.Columns.Count) return;
        var column = layout.Columns[oldIndex];

        layout.Columns.Move(oldIndex, newIndex);
        
        layout.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateColumn, () => MoveColumn(layout, newIndex, oldIndex)));
        _logger.Log(layout, $"Moved column '{column}' in layout '{layout}' in grid '{layout.Grid}' from position {oldIndex} to position {newIndex}.");
    }

    /// <summary>
    /// Deletion goes through the shared remover, not through the private RemoveColumn.
    /// </summary>
    public void DeleteColumn(LayoutColumn column)
    {
        _remover.Remove(column);
    }
}
