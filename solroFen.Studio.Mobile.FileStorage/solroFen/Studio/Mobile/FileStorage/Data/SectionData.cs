using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A section of a form with its fields in order.
/// </summary>
public class SectionData : WorkflowItemData
{
    public List<FieldData> Fields { get; set; } = new();
}
