/*
 * Loads and saves a TileGroup in four steps: shared view fields through MobileViewParser, a column
 * count, the tiles one by one through TileParser, then custom properties. On load the column count
 * is raised to at least one. On save it is written back unchanged.
 */
using System;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;

namespace solroFen.Studio.Mobile.FileStorage.Parsing
{
    internal class TileGroupParser
    {
        private readonly MobileViewParser _mobileViewParser = new();
        /// <summary>
        /// Builds and writes each tile, so this parser deals only with the group-level fields.
        /// </summary>
        private readonly TileParser _tileParser = new();
        private readonly CustomPropertiesParser _customPropertiesParser = new();

        internal TileGroup LoadTileGroup(TileGroupData viewData, Workflow workflow)
        {
            var view = new TileGroup(workflow);

            _mobileViewParser.LoadMobileView(view, viewData);

            // Clamps to 1..int.MaxValue. A stored 0 or -2 becomes 1 and a stored 3 stays 3, and
            // the upper bound never changes a value.
            view.ColumnCount = Math.Clamp(viewData.ColumnCount, 1, int.MaxValue);

            foreach (var tileData in viewData.Tiles)
            {
                // Each tile gets this group as its parent and keeps the order of viewData.Tiles.
                var tile = _tileParser.LoadTile(tileData, view);
                view.Tiles.Add(tile);
            }

            _customPropertiesParser.LoadCustomProperties(view, viewData);

            return view;
        }

        internal TileGroupData SaveTileGroup(TileGroup view)
        {
            var viewData = new TileGroupData();

            _mobileViewParser.SaveMobileView(view, viewData);

            // The load-time clamp is not applied, so the entity's value is stored exactly.
            viewData.ColumnCount = view.ColumnCount;

            foreach (var tile in view.Tiles)
            {
                var tileData = _tileParser.SaveTile(tile);
                viewData.Tiles.Add(tileData);
            }
            _customPropertiesParser.SaveCustomProperties(view, viewData);

            return viewData;
        }
    }
}
