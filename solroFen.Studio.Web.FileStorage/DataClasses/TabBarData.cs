/*
 * Holds a databound view whose tabs start as an empty list.
 */
namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class TabBarData : DataboundViewData
{
    // data
    public List<TabData> Tabs { get; set; } = new();
}
