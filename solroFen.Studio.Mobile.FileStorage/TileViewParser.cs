/*
 * Loads a TileGroup from TileViewData and saves one back to that shape, using an IconParser
 * directly for its tiles. Loading fills shared view fields, raises the column count to at least
 * one, builds each tile with the group as parent, then applies custom properties. Saving follows
 * the same order and writes the column count unchanged.
 */
using System;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;

namespace solroFen.Studio.Mobile.FileStorage.Parsing
{
    [Obsolete("This class is deprecated since version 2.5. It will be removed in Version 2.11. Use the new class TileGroupParser instead.", false)]
    internal class TileViewParser
    {
        private readonly IconParser _iconParser = new();
        private readonly MobileViewParser _mobileViewParser = new();
        private readonly CustomPropertiesParser _customPropertiesParser = new();

        internal TileGroup LoadTileGroup(TileViewData viewData, Workflow workflow)
        {
            var view = new TileGroup(workflow);

            _mobileViewParser.LoadMobileView(view, viewData);

            // Any value below one becomes one: -1 and 0 give 1, while 5 stays 5.
            view.ColumnCount = Math.Clamp(viewData.ColumnCount, 1, int.MaxValue);

            foreach (var tileData in viewData.Tiles)
            {
                // Tiles keep the order of viewData.Tiles, and each gets this group as its owner.
                view.Tiles.Add(LoadTile(tileData, view));
            }

            _customPropertiesParser.LoadCustomProperties(view, viewData);

            return view;
        }

        /// <summary>
        /// Builds one Tile owned by tileGroup. The icon is rebuilt from Icon and IconFont together.
        /// </summary>
        internal Tile LoadTile(TileData tileData, TileGroup tileGroup)
        {
            var tile = new Tile(tileGroup)
            {
                Id = tileData.Id,
                Name = tileData.Name,
                TileIcon = _iconParser.LoadIcon(tileData.Icon, tileData.IconFont)
            };

            _customPropertiesParser.LoadCustomProperties(tile, tileData);

            return tile;
        }

        internal TileViewData SaveTileGroup(TileGroup view)
        {
            var viewData = new TileViewData();

            _mobileViewParser.SaveMobileView(view, viewData);

            // Not clamped, so a column count below one is stored as is and raised to one on the
            // next load.
            viewData.ColumnCount = view.ColumnCount;

            foreach (var tile in view.Tiles)
            {
                viewData.Tiles.Add(SaveTile(tile));
            }
            _customPropertiesParser.SaveCustomProperties(view, viewData);

            return viewData;
        }

        /// <summary>
        /// Writes the icon as the Icon and IconFont pair that LoadTile reads back.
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
