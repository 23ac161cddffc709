/*
 * Defines editing of a grid item, its cells and its layouts. A grid is created in a workflow,
 * given an active layout and deleted. Its cells are created, renamed, reordered and deleted, and
 * they are placed through a layout position with row, column and spans. An extra small layout can
 * be added or removed, and each layout's rows and columns are created, sized by string values,
 * reordered and deleted.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

public interface IGridManager
{
    Grid? CreateGrid(Workflow? workflow, Point position);
    void SetActiveLayout(Grid? grid, Layout? layout);
    void DeleteGrid(Grid? grid);

    Cell? CreateCell(Grid? grid);
    void RenameCell(Cell? cell, string? value);
    /// <summary>
    /// Placement setters act on a LayoutPosition rather than on a Cell, so a cell's row, column and
    /// spans are set through its position object.
    /// </summary>
    void SetRow(LayoutPosition? layoutPosition, int row);
    void SetColumn(LayoutPosition? layoutPosition, int column);
    void SetRowSpan(LayoutPosition? layoutPosition, int rowSpan);
    void SetColumnSpan(LayoutPosition? layoutPosition, int columnSpan);
    void MoveCell(Grid? grid, int oldIndex, int newIndex);
    void DeleteCell(Cell? cell);

    void CreateSmallLayout(Grid? grid);
    void RemoveSmallLayout(Grid? grid);

    LayoutRow? CreateRow(Layout? layout);
    void SetRowHeight(LayoutRow? layoutRow, string? value);
    void MoveRow(Layout? layout, int oldIndex, int newIndex);
    void DeleteRow(LayoutRow? layoutRow);

    LayoutColumn? CreateColumn(Layout? layout);
    void SetColumnWidth(LayoutColumn? layoutColumn, string? value);
    void MoveColumn(Layout? layout, int oldIndex, int newIndex);
    void DeleteColumn(LayoutColumn? layoutColumn);
}
