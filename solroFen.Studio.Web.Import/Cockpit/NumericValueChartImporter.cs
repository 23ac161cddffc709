/*
 * Turns a JSON chart description into a NumericValueChart, bound to a solution class that is
 * looked up by name in the cockpit's project. Both axes are imported as complex attributes against
 * that binding. Their issues come first in the result, X before Y, followed by the issues of each
 * button action. The color is taken from the chart's top-level Color value and is applied after
 * the buttons are added. Custom properties are imported last.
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
internal class NumericValueChartImporter
{
    private readonly Entities.Cockpit _cockpit;

    private readonly ActionImporter _actionImporter;
    private readonly IconImporter _iconImporter;
    private readonly ButtonClassImporter _buttonClassImporter;
    private readonly CustomPropertyImporter _customPropertyImporter;
    private readonly AttributeImporter _attributeImporter;
    private readonly RouteImporter _routeImporter;

    public NumericValueChartImporter(Entities.Cockpit cockpit, Json.Config config, IModeConverter modeConverter)
    {
        _cockpit = cockpit;

        _actionImporter = new ActionImporter(config, modeConverter);
        _iconImporter = new IconImporter();
        _buttonClassImporter = new ButtonClassImporter();
        _customPropertyImporter = new CustomPropertyImporter();
        _attributeImporter = new AttributeImporter();
        _routeImporter = new RouteImporter(config);
    }

    internal ImportResult<Entities.Chart> ImportChart(Json.Chart jsonChart)
    {
        var issues = new List<ImportIssue>();

        // SingleOrDefault gives null when no class matches and throws on duplicate names; a null
        // binding is still passed to both axis imports.
        var binding = _cockpit.Project.Solution.Classes.SingleOrDefault(c => c.Name == jsonChart.Binding);

        // Both axes are resolved against the same binding, and their results are used whether or
        // not issues were reported.
        var xImport = _attributeImporter.ImportComplexAttribute(jsonChart.XAxis, binding);
        var yImport = _attributeImporter.ImportComplexAttribute(jsonChart.YAxis, binding);

        issues.AddRange(xImport.Issues);
        issues.AddRange(yImport.Issues);

        var chart = new NumericValueChart(_cockpit)
        {
            Name = jsonChart.ListHead.Title ?? string.Empty,
            Binding = binding,
            XAxis = xImport.Result,
            YAxis = yImport.Result,
            FilterFile = jsonChart.Filter?.File,
            Endpoint = _routeImporter.ImportEndpoint(jsonChart.Endpoint, null),


            IsPrintable = jsonChart.IsPrintable ?? false,
        };


        issues.AddRange(ImportButtons(jsonChart, chart));

        // Here the color comes from the top-level Color field, not from ColorSettings; without it
        // the chart's Color is left unchanged.
        string? color = jsonChart.Color;
        if (color != null)
        {
            chart.Color = new Core.Entities.Color { Value = color };
        }

        _customPropertyImporter.ImportCustomProperties(chart, jsonChart.CustomProperties);
        return new ImportResult<Entities.Chart>(chart, issues);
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

            // The action resolves against the chart's cockpit; the button is still added when this
            // import reports issues.
            var actionImportResult = _actionImporter.ImportCockpitAction(jsonActivator.Action, chart.Cockpit);
            button.Action = actionImportResult.Result;

            issues.AddRange(actionImportResult.Issues);

            if (jsonActivator.Class != null)
            {
                // A class that imports to null leaves the button's Class as the constructor set
                // it.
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
