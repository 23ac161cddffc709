/*
 * Settings for a numeric-value chart. Only Color has an initializer; the binding, axes, filter
 * file and endpoint stay null until assigned.
 */
namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class NumericValueChartData : ChartData
{
    // properties
    public string Binding { get; set; }

    public string[] XAxis { get; set; }

    public string[] YAxis { get; set; }

    public string FilterFile { get; set; }

    public EndpointData Endpoint { get; set; }

    // misc
    public string Color { get; set; } = string.Empty;
}
