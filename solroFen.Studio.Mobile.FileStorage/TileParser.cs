/*
 * Copies one Tile to TileData and back: its id, its name, and an icon stored as two fields (an
 * icon value and an icon font), plus custom properties. TileGroupParser calls it once for each
 * tile in a group.
 */
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;

namespace solroFen.Studio.Mobile.FileStorage.Parsing
{
    public class TileParser
    {
        private readonly IconParser _iconParser = new();
        private readonly CustomPropertiesParser _customPropertiesParser = new();

        /// <summary>
        /// parent becomes the tile's owner. The icon is rebuilt from Icon and IconFont together.
        /// </summary>
        internal Tile LoadTile(TileData tileData, MobileWorkflowItem parent)
        {
            var tile = new Tile(parent)
            {
                Id = tileData.Id,
                Name = tileData.Name,
                TileIcon = _iconParser.LoadIcon(tileData.Icon, tileData.IconFont)
            };

            _customPropertiesParser.LoadCustomProperties(tile, tileData);

            return tile;
        }

        /// <summary>
        /// Writes the icon as two fields, the same pair that LoadTile passes back to LoadIcon.
        /// </summary>
        internal TileData SaveTile(Tile tile)
        {
            var tileData = new TileData
            {
                Id = tile.Id,
                Name = tile.Name,
                Icon = _iconParser.SaveIcon(tile.TileIcon),
                IconFont = _iconParser.SaveIconFont(tile.TileIcon)
            };

            _customPropertiesParser.SaveCustomProperties(tile, tileData);

            return tileData;
        }
    }
}
