using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// An if step and its cases in order.
/// </summary>
public class IfData : WorkflowItemData
{
    public List<CaseData> Cases { get; set; } = new();
}
