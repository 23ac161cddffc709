using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// Accessing an entity stores only the shared item fields.
/// </summary>
public class AccessEntityData : WorkflowItemData
{
}
