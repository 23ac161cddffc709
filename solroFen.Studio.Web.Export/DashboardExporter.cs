/*
 * Turns cockpits into JSON dashboards, one per cockpit and in input order. Each dashboard gets the
 * cockpit's name, teaser, widgets and custom properties. Widgets are dispatched by runtime type to
 * the tile-group exporter or to one of three chart exporters. These exporters share a single
 * CockpitActionExporter built in the constructor. Each widget's column width is converted to a
 * pixel string, and widgets of any other type are dropped.
 */
namespace solroFen.Studio.Web.Export;

using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Export.CockpitItems;
using solroFen.Studio.Web.Export.WorkflowItems;
using solroFen.Studio.Web.Json;

internal class DashboardExporter
{
    private readonly TeaserExporter _teaserExporter;
    private readonly TileExporter _tileExporter;
    private readonly DonutChartExporter _donutChartExporter;
    private readonly ClassChartExporter _classChartExporter;
    private readonly NumericValueChartExporter _numericValueChartExporter;
    private readonly CustomPropertyExporter _customPropertyExporter;

    /// <summary>
    /// One CockpitActionExporter is shared by the tile and chart exporters, so actions are exported
    /// the same way in every widget kind.
    /// </summary>
    public DashboardExporter(IconExporter iconExporter, ButtonClassExporter buttonClassExporter, EndpointExporter endpointExporter, IModeConverter modeConverter, CustomPropertyExporter customPropertyExporter)
    {
        var cockpitActionExporter = new CockpitActionExporter(endpointExporter, modeConverter, customPropertyExporter);
        this._teaserExporter = new TeaserExporter(customPropertyExporter);
        this._tileExporter = new TileExporter(cockpitActionExporter, iconExporter, customPropertyExporter);
        this._donutChartExporter = new DonutChartExporter(cockpitActionExporter, buttonClassExporter, iconExporter, endpointExporter, customPropertyExporter);
        this._classChartExporter = new ClassChartExporter(cockpitActionExporter, buttonClassExporter, iconExporter, endpointExporter, customPropertyExporter);
        this._numericValueChartExporter = new NumericValueChartExporter(cockpitActionExporter, buttonClassExporter, iconExporter, endpointExporter, customPropertyExporter);
        _customPropertyExporter = customPropertyExporter;
    }

    public Json.Dashboard[] ExportDashboards(IEnumerable<Cockpit> cockpits)
    {
        var dashboards = new List<Json.Dashboard>();

        foreach (var cockpit in cockpits)
        {
            var dashboard = this.ExportDashboard(cockpit);

            dashboards.Add(dashboard);
        }

        return dashboards.ToArray();
    }

    private Json.Dashboard ExportDashboard(Cockpit cockpit)
    {
        var dashboardOut = new Json.Dashboard
        {
            Name = cockpit.Name,
            Teaser = _teaserExporter.ExportTeaser(cockpit.Teaser)
        };

        // Widgets keep the cockpit's order; the first type test that matches decides which
        // exporter handles a widget.
        foreach (var widget in cockpit.Widgets)
        {
            Json.Widget widgetOut = null;

            if (widget is Entities.TileGroup tileGroup)
            {
                var tileGroupOut = this._tileExporter.ExportTileGroup(tileGroup);
                tileGroupOut.Width = this.ExportWidth(widget.Width);
                widgetOut = new Json.Widget
                {
                    TileGroup = tileGroupOut
                };
            }
            else if (widget is Entities.DonutChart donutChart)
            {
                var chartOut = _donutChartExporter.ExportChart(donutChart);
                chartOut.Width = ExportWidth(widget.Width);
                widgetOut = new Json.Widget
                {
                    Chart = chartOut
                };
            }
            else if (widget is Entities.ClassChart classChart)
            {
                var chartOut = this._classChartExporter.ExportChart(classChart);
                chartOut.Width = this.ExportWidth(widget.Width);
                widgetOut = new Json.Widget
                {
                    Chart = chartOut
                };
            }
            else if (widget is Entities.NumericValueChart numericValueChart)
            {
                var chartOut = this._numericValueChartExporter.ExportChart(numericValueChart);
                chartOut.Width = this.ExportWidth(widget.Width);
                widgetOut = new Json.Widget
                {
                    Chart = chartOut
                };
            }
            
            // An unrecognised widget type leaves widgetOut null, and the widget is left out.
            if(widgetOut != null)
                dashboardOut.Widgets.Add(widgetOut);
        }

        // Custom properties run after the widgets, so a matching custom property can overwrite
        // Name, Teaser or Widgets.
        dashboardOut.CustomProperties = _customPropertyExporter.ExportCustomProperties(cockpit, dashboardOut);

        return dashboardOut;
    }

    /// <summary>
    /// The width is a column count from 1 to 12, and any value outside that range falls back to 3.
    /// Each column adds 132 px to a 14 px base: 3 gives 14 + 396 = "410px", 12 gives "1598px", and
    /// 0 also gives "410px".
    /// </summary>
    private string ExportWidth(int width)
    {
        if(width < 1 || width > 12)
            width = 3;
        var widthInPixel = 14 + width * 132;

        return $"{widthInPixel}px";
    }
}
