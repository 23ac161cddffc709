using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// Finding an entity: the class by name.
/// </summary>
public class FindEntityData : WorkflowItemData
{
    public string? Class { get; set; }
}
