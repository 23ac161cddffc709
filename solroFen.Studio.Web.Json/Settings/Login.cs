namespace solroFen.Studio.Web.Json.Settings;

public class Login
{
    /// <summary>
    /// HTML.
    /// </summary>
    public string? Imprint { get; set; }
}
