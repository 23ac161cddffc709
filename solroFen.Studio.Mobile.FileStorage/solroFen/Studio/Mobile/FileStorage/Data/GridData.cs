namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A grid: its layouts, the type number of the active one and its cells.
/// </summary>
public class GridData : MobileViewData
{
    public int ActiveLayoutType { get; set; }
    public List<LayoutData> Layouts { get; set; } = new();
    public List<CellData> Cells { get; set; } = new();
}
