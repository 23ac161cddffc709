namespace solroFen.Studio.Web.Json;

public class Language
{
    /// <summary>
    /// Upper case; also the name of the language's file in the i18n folder.
    /// </summary>
    public string? CountryCode { get; set; }
    public string? LanguageName { get; set; }
    public string? RegionName { get; set; }
    /// <summary>
    /// E.g. "de-DE".
    /// </summary>
    public string? Locale { get; set; }
    public bool Default { get; set; }
}
