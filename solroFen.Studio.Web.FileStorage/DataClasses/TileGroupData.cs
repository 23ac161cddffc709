/*
 * Widget that holds a list of tiles, which starts empty.
 */
namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class TileGroupData : WidgetData
{
    // data
    public List<TileData> Tiles { get; set; } = new();
}
