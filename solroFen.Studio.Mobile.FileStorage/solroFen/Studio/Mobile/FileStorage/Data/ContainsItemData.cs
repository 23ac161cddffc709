using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A contains-item check stores only the shared item fields.
/// </summary>
public class ContainsItemData : WorkflowItemData
{
}
