using Markdig.Extensions.Tables;
using Markdig.Renderers;
using Markdig.Renderers.Wpf.Extensions;
using System.Windows;
using System.Windows.Media;
using WpfTable = System.Windows.Documents.Table;
using WpfTableCell = System.Windows.Documents.TableCell;
using WpfTableColumn = System.Windows.Documents.TableColumn;
using WpfTableRow = System.Windows.Documents.TableRow;
using WpfTableRowGroup = System.Windows.Documents.TableRowGroup;

namespace solroFen.Studio.Core.WhatsNew.CustomMarkdig
{
    /// <summary>
    /// Renders a markdown table as a flow-document table with its own look, so that it needs no
    /// table styles in the application resources: a grid of thin lines, padded cells, bold header
    /// rows, and each column's alignment.
    /// </summary>
    public class CustomTableRenderer : TableRenderer
    {
        private static readonly Brush LineBrush = Brushes.Gray;

        protected override void Write(WpfRenderer renderer, Table table)
        {
            var wpfTable = new WpfTable
            {
                CellSpacing = 0,
                BorderBrush = LineBrush,
                BorderThickness = new Thickness(1, 1, 0, 0)
            };

            // A column with a width from the markdown gets that share; the others size to content.
            foreach (var columnDefinition in table.ColumnDefinitions)
            {
                wpfTable.Columns.Add(new WpfTableColumn
                {
                    Width = (columnDefinition?.Width ?? 0) != 0
                        ? new GridLength(columnDefinition!.Width, GridUnitType.Star)
                        : GridLength.Auto
                });
            }

            var wpfRowGroup = new WpfTableRowGroup();
            renderer.Push(wpfTable);
            renderer.Push(wpfRowGroup);

            foreach (var rowObject in table)
            {
                var row = (TableRow)rowObject;
                var wpfRow = new WpfTableRow();
                if (row.IsHeader)
                {
                    wpfRow.FontWeight = FontWeights.Bold;
                }

                renderer.Push(wpfRow);
                for (var i = 0; i < row.Count; i++)
                {
                    var cell = (TableCell)row[i];
                    var wpfCell = new WpfTableCell
                    {
                        ColumnSpan = cell.ColumnSpan,
                        RowSpan = cell.RowSpan,
                        BorderBrush = LineBrush,
                        BorderThickness = new Thickness(0, 0, 1, 1),
                        Padding = new Thickness(4, 2, 4, 2)
                    };

                    renderer.Push(wpfCell);
                    renderer.Write(cell);
                    renderer.Pop();

                    if (table.ColumnDefinitions.Count > 0)
                    {
                        // A cell without a valid column index takes its position in the row, and a
                        // row longer than the definitions takes the last one.
                        var columnIndex = cell.ColumnIndex < 0 || cell.ColumnIndex >= table.ColumnDefinitions.Count ? i : cell.ColumnIndex;
                        columnIndex = columnIndex >= table.ColumnDefinitions.Count ? table.ColumnDefinitions.Count - 1 : columnIndex;
                        wpfCell.TextAlignment = table.ColumnDefinitions[columnIndex].Alignment switch
                        {
                            TableColumnAlign.Center => TextAlignment.Center,
                            TableColumnAlign.Right => TextAlignment.Right,
                            _ => TextAlignment.Left
                        };
                    }
                }

                renderer.Pop();
            }

            renderer.Pop();
            renderer.Pop();
        }
    }
}
