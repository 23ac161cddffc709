namespace solroFen.Studio.Web.Json;

public class DefaultValue
{
    /// <summary>
    /// "reference" or "attribute"; Binding is set only for references.
    /// </summary>
    public string? Type { get; set; }
    public string? Attribute { get; set; }
    public string? Value { get; set; }
    public string? Binding { get; set; }
    public string? ReferenceAttribute { get; set; }
}
