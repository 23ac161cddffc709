using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A row of a grid layout.
/// </summary>
public class LayoutRowData : WorkflowItemData
{
}
