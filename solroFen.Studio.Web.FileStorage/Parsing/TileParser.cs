/*
 * Maps tile groups and their tiles between the stored data classes and cockpit entities. Each
 * direction walks the group's tiles in order and copies custom properties last. A group's stored
 * Title becomes the entity's Name, and the reverse on save. Each tile's icon is split into Icon
 * and IconFont on save and recombined on load, its color is wrapped in a Color object, and its
 * action is handled by CockpitActionParser.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.Parsing;

internal class TileParser
{
    private readonly IconParser _iconParser = new();
    private readonly CustomPropertiesParser _customPropertiesParser = new();
    private readonly CockpitActionParser _cockpitActionParser = new();

    internal TileGroup LoadTileGroup(TileGroupData tileGroupData, Cockpit cockpit)
    {
        var tileGroup = new TileGroup(cockpit)
        {
            Id = tileGroupData.Id,
            Name = tileGroupData.Title
        };

        foreach (var tileData in tileGroupData.Tiles)
        {
            tileGroup.Tiles.Add(LoadTile(tileData, tileGroup));
        }

        _customPropertiesParser.LoadCustomProperties(tileGroup, tileGroupData);

        return tileGroup;
    }

    /// <summary>
    /// Creates the tile under tileGroup but does not add it to tileGroup.Tiles; LoadTileGroup does
    /// that.
    /// </summary>
    internal Tile LoadTile(TileData tileData, TileGroup tileGroup)
    {
        var tile = new Tile(tileGroup)
        {
            Id = tileData.Id,
            Name = tileData.Name,
            TileIcon = _iconParser.LoadIcon(tileData.Icon, tileData.IconFont),
            IconColor = new Color { Value = tileData.IconColor },
            Width = tileData.Width
        };

        // The action is resolved against tileGroup.Cockpit.
        tile.Action = _cockpitActionParser.LoadAction(tileData.Action, tileGroup.Cockpit);

        _customPropertiesParser.LoadCustomProperties(tile, tileData);

        return tile;
    }

    internal TileGroupData SaveTileGroup(TileGroup tileGroup)
    {
        var tileGroupData = new TileGroupData
        {
            Id = tileGroup.Id,
            Title = tileGroup.Name
        };

        foreach (var tile in tileGroup.Tiles)
        {
            tileGroupData.Tiles.Add(SaveTile(tile));
        }

        _customPropertiesParser.SaveCustomProperties(tileGroup, tileGroupData);

        return tileGroupData;
    }

    internal TileData SaveTile(Tile tile)
    {
        var tileData = new TileData
        {
            Id = tile.Id,
            Name = tile.Name,
            Icon = _iconParser.SaveIcon(tile.TileIcon),
            IconFont = _iconParser.SaveIconFont(tile.TileIcon),
            IconColor = tile.IconColor.Value,
            Action = _cockpitActionParser.SaveAction(tile.Action),
            Width = tile.Width
        };

        _customPropertiesParser.SaveCustomProperties(tile, tileData);

        return tileData;
    }
}
