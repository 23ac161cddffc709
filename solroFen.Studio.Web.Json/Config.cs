namespace solroFen.Studio.Web.Json;

/// <summary>
/// Root of config.json.
/// </summary>
public class Config
{
    /// <summary>
    /// Null when the project has no main menu.
    /// </summary>
    public Menu? Menus { get; set; }
    public Dashboard[] Dashboards { get; set; } = Array.Empty<Dashboard>();
    public Workflow[] Workflows { get; set; } = Array.Empty<Workflow>();
    public LandingPage[] LandingPages { get; set; } = Array.Empty<LandingPage>();
    public MetaData MetaData { get; set; } = new();
}
