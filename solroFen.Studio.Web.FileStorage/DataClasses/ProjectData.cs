/*
 * Top-level project settings. Version has no initializer and stays null when absent, while the
 * lists and the Settings object start as empty instances.
 */
namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class ProjectData
{
    // data
    public string Version { get; set; }
    
    public string ExportDirectory { get; set; } = string.Empty;

    public string TargetVersion { get; set; } = "2024_v2.0.2";

    public string MainMenuFile { get; set; } = string.Empty;

    public List<LandingPageData> LandingPages { get; set; } = new();

    public WebSettingsData Settings { get; set; } = new();
}
