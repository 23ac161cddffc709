/*
 * Maps a stored MenuData record to a Menu entity and back. Id, name, position and size are copied
 * directly, each tile goes through TileParser, and extra properties go through
 * CustomPropertiesParser. Tiles keep their stored order in both directions.
 */
using System.Linq;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;

namespace solroFen.Studio.Mobile.FileStorage.Parsing
{
    internal class MenuParser
    {
        private readonly TileParser _tileParser = new TileParser();
        private readonly CustomPropertiesParser _customPropertiesParser = new CustomPropertiesParser();

        internal Menu LoadMenu(MenuData menuData, Core.Entities.Workflow.Workflow workflow)
        {
            var menu = new Menu(workflow) { Id = menuData.Id, Name = menuData.Name, Position = menuData.Position, Size = menuData.Size };
            // The menu is built before its tiles so that each tile is created with the new menu as
            // its owner; an empty Tiles list leaves the menu with no tiles.
            foreach (var tile in menuData.Tiles.Select(tileData => _tileParser.LoadTile(tileData, menu)))
            {
                menu.Tiles.Add(tile);
            }

            _customPropertiesParser.LoadCustomProperties(menu, menuData);

            return menu;
        }

        internal MenuData SaveMenu(Menu menu)
        {
            var menuData = new MenuData() { Id = menu.Id, Name = menu.Name, Position = menu.Position, Size = menu.Size };
            // Tiles are saved in the order of menu.Tiles, which LoadMenu restores.
            foreach (var tileData in menu.Tiles.Select(tile => _tileParser.SaveTile(tile)))
            {
                menuData.Tiles.Add(tileData);
            }

            _customPropertiesParser.SaveCustomProperties(menu, menuData);

            return menuData;

        }

    }
}
