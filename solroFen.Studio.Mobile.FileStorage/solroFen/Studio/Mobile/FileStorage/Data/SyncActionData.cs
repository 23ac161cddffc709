using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// The record as stored before version 2.6 (read by SyncActionParser); now written as
/// SyncDatabaseData.
/// </summary>
public class SyncActionData : WorkflowItemData
{
}
