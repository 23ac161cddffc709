using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A menu and its tiles in order.
/// </summary>
public class MenuData : WorkflowItemData
{
    public List<TileData> Tiles { get; set; } = new();
}
