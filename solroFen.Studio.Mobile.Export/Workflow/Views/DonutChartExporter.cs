/*
 * Exports a donut chart view as a JSON "chart" whose data type is donut chart, with the view's
 * title and menu. The menu is null when no category is enabled. Custom properties are then applied
 * to the finished object.
 */
using Json = solroFen.Studio.Mobile.Json;
using Entities = solroFen.Studio.Mobile.Entities;
namespace solroFen.Studio.Mobile.Export.Workflow.Views;

internal class DonutChartExporter(MenuExporter menuExporter, CustomPropertyExporter customPropertyExporter)
{
    internal Json.Chart Export(Entities.DonutChart donutChart)
    {
        var chart = new Json.Chart
        {
            Type = "chart",
            Data = new Json.ChartData
            {
                ChartType = Json.ChartType.DonutChart
            },
            Title = donutChart.Title,
            Menu = menuExporter.ExportMenu(donutChart)
        };
        // Runs after the chart is fully built, so it works on an object that already has its type,
        // data, title and menu.
        customPropertyExporter.ExportCustomProperties(donutChart, chart);
        return chart;
    }
}
