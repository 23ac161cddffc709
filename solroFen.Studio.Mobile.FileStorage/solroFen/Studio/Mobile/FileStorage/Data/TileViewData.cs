namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// The tile group as stored before version 2.5 (read by TileViewParser).
/// </summary>
public class TileViewData : MobileViewData
{
    public int ColumnCount { get; set; }
    public List<TileData> Tiles { get; set; } = new();
}
