namespace solroFen.Studio.Web.Json;

public class Page : ExtensibleEntity
{
    public string? Name { get; set; }
    public string? Icon { get; set; }
    /// <summary>
    /// Child list path, set only for list pages.
    /// </summary>
    public string? Attribute { get; set; }
    public string? Path { get; set; }
}
