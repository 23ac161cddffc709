namespace solroFen.Studio.Web.Json;

public class LandingPage
{
    /// <summary>
    /// The landing page's name.
    /// </summary>
    public string? Type { get; set; }
    /// <summary>
    /// Relative path with forward slashes.
    /// </summary>
    public string? HtmlFile { get; set; }
}
