using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A tile; the icon is stored as value and font names (empty for none).
/// </summary>
public class TileData : WorkflowItemData
{
    public string? Icon { get; set; }
    public string? IconFont { get; set; }
}
