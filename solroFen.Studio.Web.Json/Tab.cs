namespace solroFen.Studio.Web.Json;

public class Tab : ExtensibleEntity
{
    public string? Name { get; set; }
    public string? Icon { get; set; }
    /// <summary>
    /// Child list path, set only for table-view tabs.
    /// </summary>
    public string? Attribute { get; set; }
    /// <summary>
    /// Route of the tab's outgoing edge.
    /// </summary>
    public string? Path { get; set; }
}
