/*
 * Stored class chart: a get-only segment list and a color string, empty by default.
 */
namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class ClassChartData : ChartData
{
    public List<ClassChartSegmentData> Segments { get; } = new();

    public string Color { get; set; } = string.Empty;
}
