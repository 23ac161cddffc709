using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// The dynamic event of a field; null when the field has none.
/// </summary>
public class DynamicEventData : WorkflowItemData
{
}
