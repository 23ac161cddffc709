using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// The if step as stored before version 2.6 (read by IfActionParser).
/// </summary>
public class IfActionData : WorkflowItemData
{
    public List<CaseData> Cases { get; set; } = new();
}
