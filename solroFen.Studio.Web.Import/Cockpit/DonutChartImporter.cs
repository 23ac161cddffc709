/*
 * Turns a JSON chart description into a DonutChart entity whose binding is a solution class,
 * looked up by name in the cockpit's project. ImportChart resolves that class, imports the filter
 * attribute against it and builds the chart. It then adds an optional main color, one button per
 * list-head activator, segments from the chart filters and finally custom properties. Issues from
 * the attribute import and from each button's action import are merged into the returned
 * ImportResult. The segment, color and custom property steps contribute no issues here. The
 * sub-importers are created once in the constructor and reused for every chart imported through
 * this instance.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Import.Results;
using solroFen.Studio.Web.Import.WorkflowItems;
using solroFen.Studio.Web.Json;
using System.Linq;

namespace solroFen.Studio.Web.Import.Cockpit;
internal class DonutChartImporter
{
    private readonly Entities.Cockpit _cockpit;

    private readonly ActionImporter _actionImporter;
    private readonly AttributeImporter _attributeImporter;
    private readonly IconImporter _iconImporter;
    private readonly ButtonClassImporter _buttonClassImporter;
    private readonly CustomPropertyImporter _customPropertyImporter;
    private readonly RouteImporter _routeImporter;
    private readonly ColorAttributeImporter _colorAttributeImporter;

    public DonutChartImporter(Entities.Cockpit cockpit, Json.Config config, IModeConverter modeConverter)
    {
        _cockpit = cockpit;


        _actionImporter = new ActionImporter(config, modeConverter);
        _attributeImporter = new AttributeImporter();
        _iconImporter = new IconImporter();
        _buttonClassImporter = new ButtonClassImporter();
        _customPropertyImporter = new CustomPropertyImporter();
        _routeImporter = new RouteImporter(config);
        _colorAttributeImporter = new ColorAttributeImporter();
    }

    internal ImportResult<Entities.Chart> ImportChart(Json.Chart jsonChart)
    {
        var issues = new List<ImportIssue>();

        // SingleOrDefault yields null when no class has this name, so the binding, and the
        // attribute imported against it, may be null; it throws if two classes share the name.
        var binding = _cockpit.Project.Solution.Classes.SingleOrDefault(c => c.Name == jsonChart.Binding);

        // This runs before the chart is built because both Attribute and the donut color attribute
        // are derived from its result.
        var attributeImport = _attributeImporter.ImportComplexAttribute(jsonChart.FilterAttribute, binding);
        issues.AddRange(attributeImport.Issues);

        var chart = new DonutChart(_cockpit)
        {
            Name = jsonChart.ListHead.Title ?? string.Empty,
            Binding = binding,
            Attribute = attributeImport.Result,
            ColorAttribute = _colorAttributeImporter.ImportDonutChartColorAttribute(attributeImport.Result, jsonChart.ColorAttribute),
            FilterFile = jsonChart.Filter?.File,
            Endpoint = _routeImporter.ImportEndpoint(jsonChart.Endpoint, null),

            IsPrintable = jsonChart.IsPrintable ?? false,
        };

        // Color is assigned only when the JSON supplies a main color; otherwise the chart keeps
        // whatever Color its constructor leaves.
        string? color = jsonChart.ColorSettings?.MainColor;
        if (color != null)
        {
            chart.Color = new Core.Entities.Color { Value = color };
        }


        // Buttons are created after the chart exists because each ChartButton takes the chart as
        // its parent.
        issues.AddRange(ImportButtons(jsonChart, chart));

        ImportSegments(jsonChart, chart);

        _customPropertyImporter.ImportCustomProperties(chart, jsonChart.CustomProperties);
        return new ImportResult<Entities.Chart>(chart, issues);
    }

    private void ImportSegments(Json.Chart jsonChart, DonutChart chart)
    {
        // A missing ChartFilters list produces a chart with no segments instead of failing.
        foreach (var jsonSegment in jsonChart.ChartFilters ?? new List<ChartSegment>())
        {
            // Each segment takes its value straight from PitId, and its name falls back to an
            // empty string.
            var segment = new DonutSegment(chart)
            {
                Name = jsonSegment.Name ?? string.Empty,
                Value = jsonSegment.PitId
            };
            chart.Segments.Add(segment);
        }
    }

    /// <summary>
    /// Builds one ChartButton per list-head activator, in order, and returns only the issues
    /// reported by the action imports.
    /// </summary>
    private ImportIssue[] ImportButtons(Json.Chart jsonChart, Entities.Chart chart)
    {
        var issues = new List<ImportIssue>();
        foreach (var jsonActivator in jsonChart.ListHead.Activators)
        {
            var button = new ChartButton(chart)
            {
                Name = jsonActivator.Name ?? string.Empty,
                ButtonIcon = _iconImporter.ImportIcon(jsonActivator.Icon)
            };

            // The action is resolved against the chart's cockpit; the button is still added when
            // this import reports issues.
            var actionImportResult = _actionImporter.ImportCockpitAction(jsonActivator.Action, chart.Cockpit);
            button.Action = actionImportResult.Result;

            issues.AddRange(actionImportResult.Issues);

            if (jsonActivator.Class != null)
            {
                // If the class imports to null, Class is left as the button constructor set it.
                if (_buttonClassImporter.ImportButtonClass(jsonActivator.Class) is { } buttonClass)
                {
                    button.Class = buttonClass;
                }
            }

            _customPropertyImporter.ImportCustomProperties(button, jsonActivator.CustomProperties);

            chart.Buttons.Add(button);
        }

        return issues.ToArray();
    }
}
