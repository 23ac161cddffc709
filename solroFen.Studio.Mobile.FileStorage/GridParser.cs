/*
 * Converts a grid view and its nested structure between entities and stored data. The structure is
 * layouts with their rows and columns, plus cells that hold one position per layout. The numeric
 * layout type is the key tying everything together: it identifies the active layout and links each
 * cell position to its layout. On load, all layouts must exist before any cell is built, because
 * cells derive their positions from the grid's layouts. Every level reads or writes its own custom
 * properties through the shared CustomPropertiesParser.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.FileStorage;
using System.Linq;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;

namespace solroFen.Studio.Mobile.FileStorage.Parsing;

internal class GridParser
{
    private readonly MobileViewParser _mobileViewParser = new MobileViewParser();
    private readonly global::solroFen.Studio.Core.FileStorage.CustomPropertiesParser _customPropertiesParser = new CustomPropertiesParser();

    internal Grid LoadGrid(GridData viewData, Core.Entities.Workflow.Workflow workflow)
    {
        var view = new Grid(workflow);
        _mobileViewParser.LoadMobileView(view, viewData);

        // Layouts are loaded first on purpose: LoadCell iterates view.Layouts, so cells loaded
        // before this loop would get no positions.
        foreach (var layoutData in viewData.Layouts)
        {
            view.Layouts.Add(LoadLayout(layoutData, view));
        }
        // Matches by type number, not id. A stored -1, or a type that no layout has, leaves
        // ActiveLayout null; if two layouts share a type, the first one wins.
        view.ActiveLayout = view.Layouts.FirstOrDefault(l => (int)l.Type == viewData.ActiveLayoutType);
        foreach (var cellData in viewData.Cells)
        {
            view.Cells.Add(LoadCell(cellData, view));
        }

        _customPropertiesParser.LoadCustomProperties(view, viewData);
        return view;
    }

    /// <summary>
    /// Mirror of LoadGrid: the active layout is stored by its type number, the key LoadGrid
    /// matches it by; a grid without an active layout stores -1, which matches no layout.
    /// </summary>
    internal GridData SaveGrid(Grid view)
    {
        var viewData = new GridData();
        _mobileViewParser.SaveMobileView(view, viewData);

        viewData.ActiveLayoutType = view.ActiveLayout is null ? -1 : (int)view.ActiveLayout.Type;
        foreach (var layout in view.Layouts)
        {
            viewData.Layouts.Add(SaveLayout(layout));
        }
        foreach (var cell in view.Cells)
        {
            viewData.Cells.Add(SaveCell(cell));
        }

        _customPropertiesParser.SaveCustomProperties(view, viewData);
        return viewData;
    }

    internal Cell LoadCell(CellData cellData, Grid grid)
    {
        var cell = new Cell(grid)
        {
            Id = cellData.Id,
            Name = cellData.Name,
        };

        // Positions follow the grid's layouts, in layout order, rather than the stored list. A
        // stored position whose layout type no longer has a layout is dropped.
        foreach (var layout in grid.Layouts)
        {
            cell.Positions.Add(LoadPosition(layout, cellData, cell));
        }

        _customPropertiesParser.LoadCustomProperties(cell, cellData);
        return cell;
    }

    internal LayoutPosition LoadPosition(Layout layout, CellData cellData, Cell cell)
    {
        // A layout with no stored position gets a fresh one carrying only its type. For example,
        // with layouts of types 0 and 1 and a cell that stored only type 0, the type-1 position
        // takes LayoutPositionData's default row, column and spans.
        var positionData = cellData.Positions.FirstOrDefault(p => p.LayoutType == (int)layout.Type) ?? new LayoutPositionData
        {
            LayoutType = (int)layout.Type,
        };

        // Name is taken from the layout because SavePosition never writes a position name.
        var position = new LayoutPosition(cell, layout)
        {
            Id = positionData.Id,
            Name = layout.Name,
            Row = positionData.Row,
            Column = positionData.Column,
            RowSpan = positionData.RowSpan,
            ColumnSpan = positionData.ColumnSpan
        };

        _customPropertiesParser.LoadCustomProperties(position, positionData);
        return position;
    }

    internal Layout LoadLayout(LayoutData layoutData, Grid grid)
    {
        var layout = new Layout(grid)
        {
            Id = layoutData.Id,
            Name = layoutData.Name,
            Type = (LayoutType)layoutData.Type,
        };

        foreach (var rowData in layoutData.Rows)
        {
            layout.Rows.Add(LoadRow(rowData, layout));
        }

        foreach (var columnData in layoutData.Columns)
        {
            layout.Columns.Add(LoadColumn(columnData, layout));
        }

        _customPropertiesParser.LoadCustomProperties(layout, layoutData);

        return layout;
    }

    internal LayoutRow LoadRow(LayoutRowData rowData, Layout layout)
    {
        var row = new LayoutRow(layout)
        {
            Id = rowData.Id,
            Name = rowData.Name,
        };

        _customPropertiesParser.LoadCustomProperties(row, rowData);
        return row;
    }

    internal LayoutColumn LoadColumn(LayoutColumnData columnData, Layout layout)
    {
        var column = new LayoutColumn(layout)
        {
            Id = columnData.Id,
            Name = columnData.Name,
        };

        _customPropertiesParser.LoadCustomProperties(column, columnData);
        return column;
    }

    internal CellData SaveCell(Cell cell)
    {
        var cellData = new CellData
        {
            Id = cell.Id,
            Name = cell.Name,
        };

        foreach (var position in cell.Positions)
        {
            // Each position is saved under its layout's type number, which is what LoadPosition
            // matches on when reading it back.
            cellData.Positions.Add(SavePosition(position));
        }

        _customPropertiesParser.SaveCustomProperties(cell, cellData);
        return cellData;
    }

    internal LayoutPositionData SavePosition(LayoutPosition position)
    {
        // No Name is written here; on load the position is named after its layout.
        var positionData = new LayoutPositionData
        {
            Id = position.Id,
            LayoutType = (int)position.Layout.Type,
            Row = position.Row,
            Column = position.Column,
            RowSpan = position.RowSpan,
            ColumnSpan = position.ColumnSpan
        };

        _customPropertiesParser.SaveCustomProperties(position, positionData);
        return positionData;
    }

    internal LayoutData SaveLayout(Layout layout)
    {
        var layoutData = new LayoutData
        {
            Id = layout.Id,
            Name = layout.Name,
            Type = (int)layout.Type,
        };

        foreach (var row in layout.Rows)
        {
            layoutData.Rows.Add(SaveRow(row));
        }

        foreach (var column in layout.Columns)
        {
            layoutData.Columns.Add(SaveColumn(column));
        }

        _customPropertiesParser.SaveCustomProperties(layout, layoutData);
        return layoutData;
    }

    internal LayoutRowData SaveRow(LayoutRow row)
    {
        var rowData = new LayoutRowData
        {
            Id = row.Id,
            Name = row.Name,
        };

        _customPropertiesParser.SaveCustomProperties(row, rowData);
        return rowData;
    }

    internal LayoutColumnData SaveColumn(LayoutColumn column)
    {
        var columnData = new LayoutColumnData
        {
            Id = column.Id,
            Name = column.Name,
        };

        _customPropertiesParser.SaveCustomProperties(column, columnData);
        return columnData;
    }
}
