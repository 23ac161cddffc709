namespace solroFen.Studio.Web.Json;

public class Chart : ExtensibleEntity
{
    /// <summary>
    /// "pie" or "bar"; BarMode is "classes" or "objects" for bar charts.
    /// </summary>
    public string? Type { get; set; }
    public string? BarMode { get; set; }
    public string? Width { get; set; }
    public ChartHeader ListHead { get; set; } = new();
    public string? Binding { get; set; }
    public string? FilterAttribute { get; set; }
    public string? ColorAttribute { get; set; }
    public bool UseDisplayColor { get; set; }
    public string? XAxis { get; set; }
    public string? YAxis { get; set; }
    public ChartFilter? Filter { get; set; }
    public ColorSettings? ColorSettings { get; set; }
    public string? Endpoint { get; set; }
    public string? Color { get; set; }
    /// <summary>
    /// Null rather than empty when there are no segments.
    /// </summary>
    public List<ChartSegment>? ChartFilters { get; set; }
    public bool? IsPrintable { get; set; }
}
