namespace solroFen.Studio.Core.FileStorage.DataClasses;

/// <summary>
/// A stored custom property; Type is one of the type names the CustomPropertiesParser maps.
/// </summary>
public class CustomPropertyData
{
    public string Name { get; set; } = string.Empty;
    public string Type { get; set; } = string.Empty;
    public object? Value { get; set; }
}
