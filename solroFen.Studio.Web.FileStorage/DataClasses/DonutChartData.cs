/*
 * Stored donut chart: a get-only segment list, a binding, attribute and color attribute arrays, a
 * color, an endpoint and a filter file. Apart from the segment list, only the color has a default
 * (empty); the rest start null.
 */
namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class DonutChartData : ChartData
{
    public List<DonutSegmentData> Segments { get; } = new();

    public string Binding { get; set; }

    public string[] Attribute { get; set; }

    public string[] ColorAttribute { get; set; }
    
    public string Color { get; set; } = string.Empty;
    
    public EndpointData Endpoint { get; set; }
    
    public string FilterFile { get; set; }
}
