namespace solroFen.Studio.Web.Json;

/// <summary>
/// Root of file-map.json: where the other files lie, relative to the export.
/// </summary>
public class FileMap
{
    public string? Config { get; set; }
    public string? Settings { get; set; }
    public string? Languages { get; set; }
    public string? I18nFolder { get; set; }
    public string? ImageFolder { get; set; }
    public string? LandingPages { get; set; }
    public string? ReleaseNotes { get; set; }
    public string? SupportedFiles { get; set; }
}
