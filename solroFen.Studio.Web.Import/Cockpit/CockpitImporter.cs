/*
 * Turns each dashboard of the config into a cockpit file by picking a unique name, creating the
 * file, and importing the teaser, widgets and custom properties before saving the cockpit to that
 * file. Each widget goes by kind to a tile, donut, numeric-value or class chart importer. The
 * issues of all dashboards are gathered into one array. The config and mode converter given to the
 * constructor are handed to every importer built here.
 */
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Import.WorkflowItems;
using solroFen.Studio.Web.Json;

namespace solroFen.Studio.Web.Import.Cockpit;

/// <summary>
/// Creates one cockpit file per dashboard of the config, with its teaser and widgets, and saves it.
/// </summary>
internal class CockpitImporter
{
    private readonly INameGenerator _nameGenerator;
    private readonly ICockpitRepository _cockpitRepository;
    private readonly IModeConverter _modeConverter;
    private readonly Config _config;
    private readonly CustomPropertyImporter _customPropertyImporter = new();

    public CockpitImporter(INameGenerator nameGenerator, ICockpitRepository cockpitRepository, IModeConverter modeConverter, Config config)
    {
        _nameGenerator = nameGenerator;
        _cockpitRepository = cockpitRepository;
        _modeConverter = modeConverter;
        _config = config;
    }

    public ImportIssue[] ImportCockpits(Project project)
    {
        var issues = new List<ImportIssue>();
        foreach (var dashboard in _config.Dashboards)
        {
            // A blank or missing name falls back to "Cockpit". Uniqueness is checked only against
            // the other dashboards' names as written in the config; null names are dropped by
            // OfType.
            var name = string.IsNullOrWhiteSpace(dashboard.Name) ? "Cockpit" : dashboard.Name;
            name = _nameGenerator.GenerateUniqueName(name, _config.Dashboards.Except([dashboard]).Select(d => d.Name).OfType<string>());
            // The same file object is used again by SaveCockpit at the end, so the file must exist
            // before the cockpit is built.
            var file = _cockpitRepository.CreateCockpitFile(name, project.Root);
            var cockpit = new Entities.Cockpit(file) { Name = name };
            cockpit.Teaser = new TeaserImporter(cockpit).ImportTeaser(dashboard.Teaser, project)!;
            foreach (var widget in dashboard.Widgets)
            {
                // Issues build up across all dashboards; one widget's issues do not stop the
                // others.
                issues.AddRange(ImportWidget(widget, cockpit));
            }

            _customPropertyImporter.ImportCustomProperties(cockpit, dashboard.CustomProperties);
            // Saving comes last so the file holds the teaser, every widget and the custom
            // properties.
            _cockpitRepository.SaveCockpit(cockpit, file);
        }

        return issues.ToArray();
    }

    /// <summary>
    /// A tile group or chart becomes its widget; the pixel width goes back to grid columns
    /// (14 + columns * 132 px). Chart types that no importer knows are dropped.
    /// </summary>
    private ImportIssue[] ImportWidget(Json.Widget jsonWidget, Entities.Cockpit cockpit)
    {
        // The branches are checked in order, so a widget with both a tile group and a chart
        // becomes a tile group. The class chart branch yields no issues.
        Entities.Widget? widget = null;
        ImportIssue[] issues = [];
        if (jsonWidget.TileGroup != null)
        {
            var result = new TileImporter(cockpit, _config, _modeConverter).ImportTileGroup(jsonWidget.TileGroup);
            (widget, issues) = (result.Result, result.Issues);
        }
        else if (jsonWidget.Chart is { Type: "pie" })
        {
            var result = new DonutChartImporter(cockpit, _config, _modeConverter).ImportChart(jsonWidget.Chart);
            (widget, issues) = (result.Result, result.Issues);
        }
        else if (jsonWidget.Chart is { Type: "bar", BarMode: "objects" })
        {
            var result = new NumericValueChartImporter(cockpit, _config, _modeConverter).ImportChart(jsonWidget.Chart);
            (widget, issues) = (result.Result, result.Issues);
        }
        else if (jsonWidget.Chart is { Type: "bar", BarMode: "classes" })
        {
            widget = ImportClassChart(jsonWidget.Chart, cockpit);
        }

        // An unmatched chart type, or an importer that returns no widget, adds nothing to the
        // cockpit, but any issues it gave are still returned.
        if (widget == null)
        {
            return issues;
        }

        var width = jsonWidget.TileGroup?.Width ?? jsonWidget.Chart?.Width;
        // The text "410px" gives 410, then (410 - 14) / 132 = 3 columns. Integer division floors,
        // so "300px" gives 2. "100px" gives 0 and unparsable text fails, so both leave the
        // widget's width unchanged.
        if (int.TryParse(width?.Replace("px", string.Empty), out var pixels) && (pixels - 14) / 132 is >= 1 and <= 12 and var columns)
        {
            widget.Width = columns;
        }

        // The widget is added only after its width is settled.
        cockpit.Widgets.Add(widget);
        return issues;
    }

    private ClassChart ImportClassChart(Json.Chart jsonChart, Entities.Cockpit cockpit)
    {
        var routeImporter = new RouteImporter(_config);
        var chart = new ClassChart(cockpit)
        {
            Name = jsonChart.ListHead.Title ?? string.Empty,
            IsPrintable = jsonChart.IsPrintable ?? false
        };
        // Missing ChartFilters count as no segments.
        foreach (var jsonSegment in jsonChart.ChartFilters ?? [])
        {
            // Binding is the first solution class with exactly that name and is null when none
            // matches.
            chart.Segments.Add(new ClassChartSegment(chart)
            {
                Name = jsonSegment.Name ?? string.Empty,
                Binding = cockpit.Project.Solution.Classes.FirstOrDefault(c => c.Name == jsonSegment.Binding)!,
                Endpoint = routeImporter.ImportEndpoint(jsonSegment.Endpoint, null)!,
                FilterFile = jsonSegment.FilterFile!
            });
            // Every segment carries the chart's colour.
            if (jsonSegment.Color != null)
            {
                // Each segment with a colour overwrites the chart's, so the last segment that has
                // one decides the colour.
                chart.Color = new Core.Entities.Color { Value = jsonSegment.Color };
            }
        }

        // Custom properties are applied after all segments are in place.
        _customPropertyImporter.ImportCustomProperties(chart, jsonChart.CustomProperties);
        return chart;
    }
}
