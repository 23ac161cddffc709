/*
 * Exports a TileGroup as a "dashboard" JSON view. A grid layout is sized from the column count and
 * the number of tiles. Each tile becomes an activator that pairs its follow-up link with its
 * visual, and it gets its own custom properties; the group's properties are added last.
 */
using solroFen.Studio.Mobile.Json;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Export.Workflow.Views
{
    internal class TileGroupExporter
    {
        private readonly EdgeExporter _edgeExporter;
        private readonly VisualExporter _visualExporter;
        private readonly MenuExporter _menuExporter;
        private readonly PortExporter _portExporter;
        private readonly CustomPropertyExporter _customPropertyExporter;

        public TileGroupExporter(
            EdgeExporter edgeExporter,
            VisualExporter visualExporter,
            MenuExporter menuExporter,
            PortExporter portExporter,
            CustomPropertyExporter customPropertyExporter)
        {
            _edgeExporter = edgeExporter;
            _visualExporter = visualExporter;
            _menuExporter = menuExporter;
            _portExporter = portExporter;
            _customPropertyExporter = customPropertyExporter;
        }

        public solroFen.Studio.Mobile.Json.TileGroup Export(solroFen.Studio.Mobile.Entities.TileGroup view)
        {
            var outView = new solroFen.Studio.Mobile.Json.TileGroup()
            {
                Type = "dashboard",
                Title = view.Title,
                Layout = ExportLayout(view),
                Activators = ExportTiles(view),
                InSlots = _portExporter.ExportInputs(view),
                OutSlots = _portExporter.ExportOutputs(view),
                Menu = _menuExporter.ExportMenu(view),
            };
            _customPropertyExporter.ExportCustomProperties(view, outView);

            return outView;
        }

        /// <summary>
        /// Builds a grid with equal-width columns and as many equal-height rows as the tiles need,
        /// with every cell sized "*".
        /// </summary>
        private solroFen.Studio.Mobile.Json.Layout ExportLayout(solroFen.Studio.Mobile.Entities.TileGroup tileGroup)
        {
            var outLayout = new solroFen.Studio.Mobile.Json.Layout();

            var columns = tileGroup.ColumnCount;
            // The lower bound of 1 keeps a zero or negative ColumnCount from producing an invalid
            // array size or a division by zero below.
            columns = Math.Clamp(columns, 1, int.MaxValue);
            outLayout.Grid.Columns = new string[columns];
            for (int i = 0; i < outLayout.Grid.Columns.Length; i++)
            {
                outLayout.Grid.Columns[i] = "*";
            }

            // The row count is the tile count divided by the columns, rounded up. For example, 5
            // tiles in 2 columns give ceil(2.5) = 3 rows, and no tiles give 0 rows.
            var rows = (int)Math.Ceiling((double)tileGroup.Tiles.Count / columns);
            outLayout.Grid.Rows = new string[rows];
            for (int i = 0; i < outLayout.Grid.Rows.Length; i++)
            {
                outLayout.Grid.Rows[i] = "*";
            }

            return outLayout;
        }

        /// <summary>
        /// Produces one activator per tile, in tile order. The order matches the grid only as far
        /// as the consumer fills cells in that same order.
        /// </summary>
        private List<Json.Activator> ExportTiles(solroFen.Studio.Mobile.Entities.TileGroup tileGroup)
        {
            var activators = new List<Json.Activator>();
            foreach (var tile in tileGroup.Tiles)
            {
                // LogicID holds the tile's follow-up link and UIID holds its visual, so a tile
                // without an edge still gets an activator.
                var activator = new Json.Activator()
                {
                    LogicID = _edgeExporter.ExportEdge(tile),
                    UIID = _visualExporter.ExportVisual(tile)
                };
                _customPropertyExporter.ExportCustomProperties(tile, activator);
                activators.Add(activator);
            };

            return activators;
        }
    }
}
