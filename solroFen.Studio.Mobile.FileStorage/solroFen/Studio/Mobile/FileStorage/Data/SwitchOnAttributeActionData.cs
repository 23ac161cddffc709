using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A switch on an attribute: the class by name, the attribute path and the cases in order.
/// </summary>
public class SwitchOnAttributeActionData : WorkflowItemData
{
    public string? Class { get; set; }
    public string[]? Attribute { get; set; }
    public List<CaseData> Cases { get; set; } = new();
}
