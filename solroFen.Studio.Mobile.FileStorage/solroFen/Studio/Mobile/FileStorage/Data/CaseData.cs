using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A case of a switch or if step.
/// </summary>
public class CaseData : WorkflowItemData
{
    public string? Value { get; set; }
    public bool IsDefault { get; set; }
}
