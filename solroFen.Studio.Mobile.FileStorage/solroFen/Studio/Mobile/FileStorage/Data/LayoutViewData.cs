namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// The grid as stored before version 2.5 (read by LayoutViewParser); cells were called children.
/// </summary>
public class LayoutViewData : MobileViewData
{
    public int ActiveLayoutType { get; set; }
    public List<LayoutData> Layouts { get; set; } = new();
    public List<LayoutChildData> Children { get; set; } = new();
}
