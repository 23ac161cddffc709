/*
 * A named group of tiles with a pixel width; a Widget holds either this or a chart.
 */
namespace solroFen.Studio.Web.Json;

public class TileGroup : ExtensibleEntity
{
    public string? Name { get; set; }
    /// <summary>
    /// Pixels, e.g. "410px".
    /// </summary>
    public string? Width { get; set; }
    public List<Tile> Tiles { get; set; } = new();
}
