/*
 * Converts bar-chart views between entity and data form. Shared view fields are handled by
 * MobileViewParser first, then custom properties by the shared parser, in the same order for load
 * and save.
 */
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage;

namespace solroFen.Studio.Mobile.FileStorage.Parsing;

internal class BarChartParser
{
    private readonly MobileViewParser _mobileViewParser = new();
    private readonly CustomPropertiesParser _customPropertiesParser = new();

    internal BarChart LoadBarChart(BarChartData viewData, solroFen.Studio.Core.Entities.Workflow.Workflow workflow)
    {
        // The chart starts empty for the workflow and is filled in place by the two parsers that
        // follow.
        var barChart = new BarChart(workflow);
        _mobileViewParser.LoadMobileView(barChart, viewData);
        _customPropertiesParser.LoadCustomProperties(barChart, viewData);

        return barChart;
    }

    internal BarChartData SaveBarChart(BarChart view)
    {
        var barChartData = new BarChartData();
        _mobileViewParser.SaveMobileView(view, barChartData);
        _customPropertiesParser.SaveCustomProperties(view, barChartData);

        return barChartData;
    }
}
