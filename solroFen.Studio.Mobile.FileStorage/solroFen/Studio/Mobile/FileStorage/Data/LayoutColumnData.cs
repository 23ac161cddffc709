using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A column of a grid layout.
/// </summary>
public class LayoutColumnData : WorkflowItemData
{
}
