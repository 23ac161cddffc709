using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// The edit step as stored before version 2.6 (read by SetAttributeActionParser).
/// </summary>
public class SetAttributeActionData : WorkflowItemData
{
    public string? Class { get; set; }
    public List<SetterData>? Setters { get; set; } = new();
}
