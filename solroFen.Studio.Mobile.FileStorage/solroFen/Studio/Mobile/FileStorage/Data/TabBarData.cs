namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A tab bar: the bound class by name and its tabs in order.
/// </summary>
public class TabBarData : MobileViewData
{
    public string? Binding { get; set; }
    public List<TabData> Tabs { get; set; } = new();
}
