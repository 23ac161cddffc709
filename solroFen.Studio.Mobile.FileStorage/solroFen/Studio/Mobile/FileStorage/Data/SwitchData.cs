using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A switch on a value and its cases in order.
/// </summary>
public class SwitchData : WorkflowItemData
{
    public List<CaseData> Cases { get; set; } = new();
}
