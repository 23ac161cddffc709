/*
 * Converts a tile group and its tiles for export. Each tile gets its name, icon, icon color,
 * action and a pixel width. Custom properties are attached to each tile and then to the group.
 */
using solroFen.Studio.Web.Json;

namespace solroFen.Studio.Web.Export.CockpitItems
{
    using Entities;

    /// <summary>
    /// Represents a <see cref="TileGroup" /> for export.
    /// </summary>
    internal class TileExporter
    {
        #region Fields

        private readonly solroFen.Studio.Web.Export.WorkflowItems.IconExporter _iconExporter;
        private readonly CockpitActionExporter _actionExporter;
        private readonly CustomPropertyExporter _customPropertyExporter;

        #endregion
        #region Constructors

        public TileExporter(CockpitActionExporter actionExporter,
            solroFen.Studio.Web.Export.WorkflowItems.IconExporter iconExporter,
            CustomPropertyExporter customPropertyExporter)
        {
            _iconExporter = iconExporter;
            _actionExporter = actionExporter;
            _customPropertyExporter = customPropertyExporter;
        }

        #endregion
        #region Methods

        /// <summary>
        /// Exports the <see cref="TileGroup"/>
        /// </summary>
        /// <param name="tileGroup">The tile group.</param>
        internal Json.TileGroup ExportTileGroup(Entities.TileGroup tileGroup)
        {
            // Tiles are exported in the group's order and appended to the Tiles collection of the
            // new group.
            Json.TileGroup result = new Json.TileGroup
            {
                Name = tileGroup.Name
            };

            foreach (var tile in tileGroup.Tiles)
            {
                Json.Tile exportedTile = ExportTile(tile);
                result.Tiles.Add(exportedTile);
            }

            // The group's custom properties are exported after all tiles have been added, so the
            // exporter receives the filled group.
            result.CustomProperties = _customPropertyExporter.ExportCustomProperties(tileGroup, result);

            return result;
        }

        /// <summary>
        /// The action exporter is handed the tile itself alongside its action.
        /// </summary>
        private Json.Tile ExportTile(Entities.Tile tile)
        {
            Json.Tile result = new Json.Tile
            {
                Name = tile.Name,
                Icon = _iconExporter.ExportIcon(tile.TileIcon),
                Color = tile.IconColor.Value,
                Action = _actionExporter.ExportCockpitAction(tile.Action, tile),
                Width = ExportWidth(tile.Width)
            };

            result.CustomProperties = _customPropertyExporter.ExportCustomProperties(tile, result);
            return result;
        }

        /// <summary>
        /// Maps a width in units to a fixed pixel width: 2 gives 263px and 3 gives 395px. Every
        /// other value, including 1, 0, negatives and anything above 3, falls back to 131px.
        /// </summary>
        private string ExportWidth(int width)
        {

            return width switch
            {
                2 => "263px",
                3 => "395px",
                _ => "131px",
            };
        }

        #endregion
    }
}
