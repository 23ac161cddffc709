using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// The value switch as stored before version 2.7 (read by SwitchOnValueActionParser).
/// </summary>
public class SwitchOnValueActionData : WorkflowItemData
{
    public List<CaseData> Cases { get; set; } = new();
}
