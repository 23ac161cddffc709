/*
 * Older tab view. Its shape matches TabBarData, and each use triggers an obsolete warning.
 */
using Newtonsoft.Json;

namespace solroFen.Studio.Web.FileStorage.DataClasses;

[Obsolete("This class is deprecated since version 2.5. It will be removed in Version 2.11. Use the new class " + nameof(TabBarData) + " instead.")]
public class TabViewData : DataboundViewData
{
    // data
    public List<TabData> Tabs { get; set; } = new();
}
