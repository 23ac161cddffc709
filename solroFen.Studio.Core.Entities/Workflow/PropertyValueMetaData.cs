namespace solroFen.Studio.Core.Entities.Workflow;

/// <summary>
/// A value to be set on the named property of an object.
/// </summary>
public class PropertyValueMetaData
{
    public object? Context { get; set; }

    public string PropertyName { get; set; } = string.Empty;

    public object? NewValue { get; set; }
}
