namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// The tab bar as stored before version 2.5 (read by TabViewParser).
/// </summary>
public class TabViewData : MobileViewData
{
    public string? Binding { get; set; }
    public List<TabData> Tabs { get; set; } = new();
}
