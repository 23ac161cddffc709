/*
 * Converts DonutChart views to and from DonutChartData. No chart-specific data is handled here.
 * Loading creates the chart for the workflow, fills the shared view data through MobileViewParser,
 * then copies custom properties. Saving runs the same two steps in the same order.
 */
namespace solroFen.Studio.Mobile.FileStorage.Parsing;

using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;

internal class DonutChartParser
{
    private readonly MobileViewParser _mobileViewParser = new();
    private readonly CustomPropertiesParser _customPropertiesParser = new();

    internal DonutChart LoadDonutChart( DonutChartData viewData, Workflow workflow )
    {
        var donutChart = new DonutChart( workflow );

        _mobileViewParser.LoadMobileView( donutChart, viewData );

        _customPropertiesParser.LoadCustomProperties( donutChart, viewData );

        return donutChart;
    }

    internal DonutChartData SaveDonutChart( DonutChart view )
    {
        var donutChartData = new DonutChartData();

        _mobileViewParser.SaveMobileView( view, donutChartData );

        _customPropertiesParser.SaveCustomProperties( view, donutChartData );

        return donutChartData;
    }
}
