using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// Accessing an attribute: the class by name, the attribute path; Attribute holds the single
/// attribute of older files.
/// </summary>
public class AccessAttributeData : WorkflowItemData
{
    public string? Class { get; set; }
    public string? Attribute { get; set; }
    public string[]? ComplexAttribute { get; set; }
}
