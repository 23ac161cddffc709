using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A greater-than check stores only the shared item fields.
/// </summary>
public class GreaterData : WorkflowItemData
{
}
