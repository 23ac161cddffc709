using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// One capability (Scan, List, Create or Search) of a view and whether it is switched on.
/// </summary>
public class CapabilityData : WorkflowItemData
{
    public bool IsEnabled { get; set; }
}
