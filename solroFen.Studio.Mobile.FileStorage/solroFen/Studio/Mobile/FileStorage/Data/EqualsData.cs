using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// An equals check stores only the shared item fields.
/// </summary>
public class EqualsData : WorkflowItemData
{
}
