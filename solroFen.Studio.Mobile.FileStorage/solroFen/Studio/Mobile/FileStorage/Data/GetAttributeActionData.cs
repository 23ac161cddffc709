using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// The attribute access as stored before version 2.6 (read by GetAttributeActionParser).
/// </summary>
public class GetAttributeActionData : WorkflowItemData
{
    public string? Class { get; set; }
    public string? Attribute { get; set; }
}
