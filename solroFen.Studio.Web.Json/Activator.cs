namespace solroFen.Studio.Web.Json;

public class Activator : ExtensibleEntity
{
    public string? Name { get; set; }
    public string? Icon { get; set; }
    public string? Class { get; set; }
    public WebAction? Action { get; set; }
    public bool Default { get; set; }
    /// <summary>
    /// Drop-down items; empty for a plain button.
    /// </summary>
    public List<Activator> Children { get; set; } = new();
}
