using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// The record as stored before version 2.6 (read by AddFileActionParser); now written as
/// AddFileData.
/// </summary>
public class AddFileActionData : WorkflowItemData
{
}
