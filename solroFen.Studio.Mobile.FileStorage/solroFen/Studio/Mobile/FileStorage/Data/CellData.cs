using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A cell of a grid with one position per layout.
/// </summary>
public class CellData : WorkflowItemData
{
    public List<LayoutPositionData> Positions { get; set; } = new();
}
