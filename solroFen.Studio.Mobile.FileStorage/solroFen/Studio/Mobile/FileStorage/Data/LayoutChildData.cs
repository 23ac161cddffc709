using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A cell as stored before version 2.5 (read by LayoutViewParser).
/// </summary>
public class LayoutChildData : WorkflowItemData
{
    public List<LayoutPositionData> Positions { get; set; } = new();
}
