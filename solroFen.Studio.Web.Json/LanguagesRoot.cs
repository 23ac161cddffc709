namespace solroFen.Studio.Web.Json;

/// <summary>
/// Root of languages.json.
/// </summary>
public class LanguagesRoot
{
    public Language[] Languages { get; set; } = Array.Empty<Language>();
}
