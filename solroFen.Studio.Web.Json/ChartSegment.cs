namespace solroFen.Studio.Web.Json;

/// <summary>
/// Class chart segments fill Binding, Endpoint, FilterFile and Color; donut segments fill PitId
/// and Name.
/// </summary>
public class ChartSegment : ExtensibleEntity
{
    public string? Name { get; set; }
    public string? PitId { get; set; }
    public string? Binding { get; set; }
    public string? Endpoint { get; set; }
    public string? FilterFile { get; set; }
    public string? Color { get; set; }
}
