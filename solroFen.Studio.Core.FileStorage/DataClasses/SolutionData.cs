/*
 * Root record: project entries, class records, languages and settings, each initialised to an
 * empty value so none is null.
 */
namespace solroFen.Studio.Core.FileStorage.DataClasses;

public class SolutionData
{
    public string[] Projects { get; set; } = Array.Empty<string>();
    public List<ClassData> Classes { get; set; } = new();
    public LanguageData[] Languages { get; set; } = Array.Empty<LanguageData>();
    public SolutionSettingsData Settings { get; set; } = new();
}
