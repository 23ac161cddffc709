using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A layout of a grid; Type is the LayoutType as int.
/// </summary>
public class LayoutData : WorkflowItemData
{
    public int Type { get; set; }
    public List<LayoutRowData> Rows { get; set; } = new();
    public List<LayoutColumnData> Columns { get; set; } = new();
}
