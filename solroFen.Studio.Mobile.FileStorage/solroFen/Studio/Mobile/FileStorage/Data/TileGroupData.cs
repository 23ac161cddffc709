namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A tile group: its column count and tiles in order.
/// </summary>
public class TileGroupData : MobileViewData
{
    public int ColumnCount { get; set; }
    public List<TileData> Tiles { get; set; } = new();
}
