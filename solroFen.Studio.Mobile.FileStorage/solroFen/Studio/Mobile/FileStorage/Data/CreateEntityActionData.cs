using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// The create step as stored before version 2.6 (read by CreateEntityActionParser).
/// </summary>
public class CreateEntityActionData : WorkflowItemData
{
    public string? Class { get; set; }
    public List<SetterData>? Setters { get; set; } = new();
}
