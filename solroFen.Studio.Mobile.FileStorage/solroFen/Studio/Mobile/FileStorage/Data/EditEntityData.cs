using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// Editing an entity: the class by name and the setters in order.
/// </summary>
public class EditEntityData : WorkflowItemData
{
    public string? Class { get; set; }
    public List<SetterData>? Setters { get; set; } = new();
}
