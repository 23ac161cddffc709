/*
 * Plain settings record: an optional version string and an export directory that starts empty.
 */
namespace solroFen.Studio.Core.FileStorage.DataClasses;

public class ProjectData
{
    public string? Version{ get; set; }
    public string ExportDirectory { get; set; } = string.Empty;
}
