/*
 * Converts between stored layout view data and the in-memory Grid of a workflow, in both
 * directions. LoadGrid builds the grid top-down: base view data first, then every layout with its
 * rows and columns, then the active layout, then the cells, and finally the grid's custom
 * properties. Cells depend on the layouts already being in the grid, because each cell gets one
 * position per loaded layout. The save methods mirror the load methods element by element, and one
 * custom-properties parser copies extra properties for every element type.
 */
using System;
using System.Linq;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;

namespace solroFen.Studio.Mobile.FileStorage.Parsing
{
    [Obsolete("This class is deprecated since version 2.5. It will be removed in Version 2.11. Use the new class GridParser instead.")]
    internal class LayoutViewParser
    {
        /// <summary>
        /// Fills the grid's base view data from the same view data object that LoadGrid receives.
        /// </summary>
        private readonly MobileViewParser _mobileViewParser = new();
        /// <summary>
        /// Every load and save method here uses this parser to copy custom properties between an
        /// entity and its data object.
        /// </summary>
        private readonly CustomPropertiesParser _customPropertiesParser = new();

        /// <summary>
        /// Iterates viewData.Layouts and viewData.Children directly, so both must be non-null;
        /// empty lists give a grid with no layouts, no active layout and no cells.
        /// </summary>
        internal Grid LoadGrid(LayoutViewData viewData, Workflow workflow)
        {
            //create object
            var result = new Grid(workflow);

            //load base data
            _mobileViewParser.LoadMobileView(result, viewData);

            //load layouts
            foreach (var layoutData in viewData.Layouts)
            {
                // After this loop, the active layout is the first layout whose numeric type equals
                // ActiveLayoutType. If none matches, it is null; for example, a value of 2 with
                // layouts of types 0 and 1 gives null. If several layouts match, the first in data
                // order wins.
                result.Layouts.Add(LoadLayout(layoutData, result));
            }

            //set active layout
            result.ActiveLayout = result.Layouts.FirstOrDefault(l => (int)l.Type == viewData.ActiveLayoutType);

            //load cells
            foreach (var layoutChildData in viewData.Children)
            {
                // This must run after the layouts are loaded, because LoadCell adds one position
                // per entry in grid.Layouts; cells loaded earlier would get no positions.
                result.Cells.Add(LoadCell(layoutChildData, result));
            }

            //load custom properties
            _customPropertiesParser.LoadCustomProperties(result, viewData);

            //return loaded layout view
            return result;
        }

        /// <summary>
        /// The cell's positions follow the order of grid.Layouts, not the order of the stored
        /// positions. Stored positions whose layout type matches no loaded layout are dropped.
        /// </summary>
        private Cell LoadCell(LayoutChildData layoutChildData, Grid grid)
        {
            //create object
            var result = new Cell(grid)
            {
                Id = layoutChildData.Id,
                Name = layoutChildData.Name
            };

            //load positions
            foreach (var layout in grid.Layouts)
            {
                // Each position is tied both to this cell and to one layout of the grid.
                result.Positions.Add(LoadPosition(layout, layoutChildData, result));
            }

            //load custom properties
            _customPropertiesParser.LoadCustomProperties(result, layoutChildData);

            //return loaded child
            return result;
        }

        /// <summary>
        /// Matches stored data to the layout by numeric layout type. If several stored positions
        /// share a type, the first one is used. If none matches, a fresh data object with only
        /// LayoutType set is used, so Id, Row, Column and the spans take that object's defaults.
        /// </summary>
        private LayoutPosition LoadPosition(Layout layout, LayoutChildData layoutChildData, Cell cell)
        {
            //get position data
            var layoutPositionData = layoutChildData.Positions
                                                    .FirstOrDefault(p => p.LayoutType == (int)layout.Type);

            //use default, if no position is available for the actual layout type in the data
            layoutPositionData ??= new LayoutPositionData
            {
                LayoutType = (int)layout.Type
            };

            //create object
            var result = new LayoutPosition(cell, layout)
            {
                Id = layoutPositionData.Id,
                Name = layout.Name,
                Row = layoutPositionData.Row,
                Column = layoutPositionData.Column,
                RowSpan = layoutPositionData.RowSpan,
                ColumnSpan = layoutPositionData.ColumnSpan
            };

            //load custom properties
            _customPropertiesParser.LoadCustomProperties(result, layoutPositionData);

            //return created position
            return result;
        }

        /// <summary>
        /// The numeric type is cast to LayoutType without a range check, so an unknown number still
        /// loads as an enum value that has no named member.
        /// </summary>
        private Layout LoadLayout(LayoutData layoutData, Grid grid)
        {
            //create object
            var result = new Layout(grid)
            {
                Id = layoutData.Id,
                Name = layoutData.Name,
                Type = (LayoutType)layoutData.Type
            };

            //load rows
            foreach (var rowData in layoutData.Rows)
            {
                // Rows are loaded before columns, each in stored order, and both are attached to
                // this layout.
                result.Rows.Add(LoadRow(rowData, result));
            }

            //load columns
            foreach (var columnData in layoutData.Columns)
            {
                result.Columns.Add(LoadColumn(columnData, result));
            }

            //load custom properties
            _customPropertiesParser.LoadCustomProperties(result, layoutData);

            //return loaded layout
            return result;
        }

        /// <summary>
        /// Copies only Id and Name, then the row's custom properties.
        /// </summary>
        private LayoutRow LoadRow(LayoutRowData rowData, Layout layout)
        {
            //create object
            var result = new LayoutRow(layout)
            {
                Id = rowData.Id,
                Name = rowData.Name
            };

            //load custom properties
            _customPropertiesParser.LoadCustomProperties(result, rowData);

            //return loaded row
            return result;
        }

        /// <summary>
        /// Copies only Id and Name, then the column's custom properties.
        /// </summary>
        private LayoutColumn LoadColumn(LayoutColumnData columnData, Layout layout)
        {
            //create object
            var result = new LayoutColumn(layout)
            {
                Id = columnData.Id,
                Name = columnData.Name
            };

            //load custom properties
            _customPropertiesParser.LoadCustomProperties(result, columnData);

            //return loaded column
            return result;
        }

        /// <summary>
        /// Writes one position data entry per position in the cell, in the cell's order.
        /// </summary>
        private LayoutChildData SaveCell(Cell cell)
        {
            //create object
            var result = new LayoutChildData
            {
                Id = cell.Id,
                Name = cell.Name
            };

            //save positions
            foreach (var position in cell.Positions)
            {
                result.Positions.Add(SavePosition(position));
            }

            //save custom properties
            _customPropertiesParser.SaveCustomProperties(cell, result);

            //return created data
            return result;
        }

        /// <summary>
        /// LayoutType is read from the position's layout; on load this number is how LoadPosition
        /// finds the position again for that layout.
        /// </summary>
        private LayoutPositionData SavePosition(LayoutPosition position)
        {
            //create object
            var result = new LayoutPositionData
            {
                Id = position.Id,
                LayoutType = (int)position.Layout.Type,
                Row = position.Row,
                Column = position.Column,
                RowSpan = position.RowSpan,
                ColumnSpan = position.ColumnSpan
            };

            //save custom properties
            _customPropertiesParser.SaveCustomProperties(position, result);

            //return created data
            return result;
        }

        /// <summary>
        /// Mirrors LoadLayout: the enum type is stored as its integer value, and rows are written
        /// before columns.
        /// </summary>
        private LayoutData SaveLayout(Layout layout)
        {
            //create object
            var result = new LayoutData
            {
                Id = layout.Id,
                Name = layout.Name,
                Type = (int)layout.Type,
            };

            //save rows
            foreach (var row in layout.Rows)
            {
                result.Rows.Add(SaveRow(row));
            }

            //save columns
            foreach (var column in layout.Columns)
            {
                result.Columns.Add(SaveColumn(column));
            }

            //save custom properties
            _customPropertiesParser.SaveCustomProperties(layout, result);

            //return created data
            return result;
        }

        /// <summary>
        /// Stores Id and Name plus the row's custom properties.
        /// </summary>
        private LayoutRowData SaveRow(LayoutRow row)
        {
            //create object
            var result = new LayoutRowData
            {
                Id = row.Id,
                Name = row.Name,
            };

            //save custom properties
            _customPropertiesParser.SaveCustomProperties(row, result);

            //return created data
            return result;
        }

        /// <summary>
        /// Stores Id and Name plus the column's custom properties.
        /// </summary>
        private LayoutColumnData SaveColumn(LayoutColumn column)
        {
            //create object
            var result = new LayoutColumnData
            {
                Id = column.Id,
                Name = column.Name,
            };

            //save custom properties
            _customPropertiesParser.SaveCustomProperties(column, result);

            //return created data
            return result;
        }
    }
}
