namespace solroFen.Studio.Mobile.Json;

/// <summary>
/// Written as its number, since no enum converter is set.
/// </summary>
public enum ChartType
{
    BarChart,
    DonutChart
}
