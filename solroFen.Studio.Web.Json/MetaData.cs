/*
 * The export's studio version, which defaults to empty, and an optional target version.
 */
namespace solroFen.Studio.Web.Json;

public class MetaData
{
    public string StudioVersion { get; set; } = string.Empty;
    public string? TargetVersion { get; set; }
}
