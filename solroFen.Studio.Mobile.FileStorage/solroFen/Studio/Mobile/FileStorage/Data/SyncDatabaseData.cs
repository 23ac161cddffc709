using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A database sync stores only the shared item fields.
/// </summary>
public class SyncDatabaseData : WorkflowItemData
{
}
