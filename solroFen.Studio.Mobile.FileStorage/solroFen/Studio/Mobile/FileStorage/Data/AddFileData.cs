using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// Adding a file stores only the shared item fields.
/// </summary>
public class AddFileData : WorkflowItemData
{
}
