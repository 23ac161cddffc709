/*
 * Turns a JSON tile group and its tiles into TileGroup and Tile entities owned by the cockpit.
 * ImportTileGroup creates the group and copies its custom properties, then imports each tile in
 * order. It adds every tile to the group and collects that tile's action import issues. Each tile
 * receives an icon, an icon color, an action, a width and custom properties. A width outside the
 * three known pixel sizes is kept as a string custom property.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Import.Results;
using solroFen.Studio.Web.Import.WorkflowItems;

namespace solroFen.Studio.Web.Import.Cockpit;
internal class TileImporter
{
    private readonly Entities.Cockpit cockpit;

    private readonly IconImporter _iconImporter;
    private readonly ActionImporter _actionImporter;
    private readonly CustomPropertyImporter _customPropertyImporter;

    public TileImporter(Entities.Cockpit cockpit, Json.Config config, IModeConverter modeConverter)
    {
        this.cockpit = cockpit;

        _iconImporter = new IconImporter();
        _actionImporter = new ActionImporter(config, modeConverter);
        _customPropertyImporter = new CustomPropertyImporter();
    }


    internal ImportResult<TileGroup> ImportTileGroup(Json.TileGroup jsonTileGroup)
    {
        var group = new TileGroup(cockpit)
        {
            Name = jsonTileGroup.Name ?? string.Empty
        };
        _customPropertyImporter.ImportCustomProperties(group, jsonTileGroup.CustomProperties);

        var issues = new List<ImportIssue>();

        foreach (var jsonTile in jsonTileGroup.Tiles)
        {
            var tileImportResult = ImportTile(jsonTile, group);

            // A tile is added even when its action import reported issues.
            group.Tiles.Add(tileImportResult.Result);

            issues.AddRange(tileImportResult.Issues);
        }

        return new ImportResult<TileGroup>(group, issues);
    }


    private ImportResult<Entities.Tile> ImportTile(Json.Tile jsonTile, TileGroup tileGroup)
    {
        var tile = new Entities.Tile(tileGroup)
        {
            Name = jsonTile.Name ?? string.Empty,
            TileIcon = _iconImporter.ImportIcon(jsonTile.Icon),
            IconColor = new Core.Entities.Color { Value = jsonTile.Color ?? string.Empty }
        };
        // The action resolves against the cockpit rather than the group, and its issues are the
        // only ones this tile returns.
        var actionImportResult = _actionImporter.ImportCockpitAction(jsonTile.Action, cockpit);
        tile.Action = actionImportResult.Result;

        // For an unsupported width, the "width" custom property is added before the JSON custom
        // properties are imported.
        ImportWidth(jsonTile.Width, tile);

        _customPropertyImporter.ImportCustomProperties(tile, jsonTile.CustomProperties);
        return new ImportResult<Entities.Tile>(tile, actionImportResult.Issues);
    }

    /// <summary>
    /// A null width leaves tile.Width unchanged and adds no custom property.
    /// </summary>
    private void ImportWidth(string? width, Entities.Tile tile)
    {
        if (width == null)
        {
            return;
        }

        if (ImportTileWidth(width) is { } tileWidth)
        {
            tile.Width = tileWidth;
        }
        else
        {
            //Add the value of width as a custom property to not to loose any information if width is not supported
            tile.CustomProperties.Add(new CustomProperty("width", typeof(string), width));
        }
    }

    /// <summary>
    /// Only these exact strings map, to widths 1, 2 and 3; for example, "263px" gives 2, while "263
    /// px" or "262px" give null.
    /// </summary>
    private int? ImportTileWidth(string width)
    {
        return width switch
        {
            "131px" => 1,
            "263px" => 2,
            "395px" => 3,
            _ => null
        };
    }
}
