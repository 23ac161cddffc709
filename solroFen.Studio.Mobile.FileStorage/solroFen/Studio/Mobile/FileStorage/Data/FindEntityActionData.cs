using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// The find step as stored before version 2.6 (read by FindEntityActionParser).
/// </summary>
public class FindEntityActionData : WorkflowItemData
{
    public string? Class { get; set; }
}
