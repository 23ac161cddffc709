using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// The changed event of a field; null when the field has none.
/// </summary>
public class ChangedEventData : WorkflowItemData
{
}
