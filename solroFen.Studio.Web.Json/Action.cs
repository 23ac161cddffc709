namespace solroFen.Studio.Web.Json;

/// <summary>
/// Base of the menu and view actions (WebAction) and the cockpit actions (CockpitAction).
/// </summary>
public abstract class Action : ExtensibleEntity
{
    public string? Type { get; set; }
    public string? Mode { get; set; }
    /// <summary>
    /// "workflow:view[:tab]", a cockpit name, "system:&lt;landing page&gt;" or a URL.
    /// </summary>
    public string? Endpoint { get; set; }
    public string? Function { get; set; }
    public List<DefaultValue> DefaultValues { get; set; } = new();
    public List<Filter> Filters { get; set; } = new();
}
