using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A less-than check stores only the shared item fields.
/// </summary>
public class LessData : WorkflowItemData
{
}
