/*
 * Converts a cockpit's NumericValueChart to and from NumericValueChartData. On load it first
 * resolves the bound domain class from the cockpit's solution, then reads both axes against that
 * class, and then restores the chart's buttons and custom properties. On save it writes the same
 * fields back as references through the class, attribute and endpoint parsers. The entity's Name
 * is stored as Title, and Color is kept as its raw Value.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.Parsing
{
    internal class NumericValueChartParser
    {
        private readonly CustomPropertiesParser _customPropertiesParser = new CustomPropertiesParser();
        private readonly ClassParser _bindingParser = new ClassParser();
        private readonly AttributeParser _attributeParser = new AttributeParser();
        private readonly EndpointParser _routeParser = new EndpointParser();
        private readonly ChartButtonParser _chartButtonParser = new ChartButtonParser();

        internal NumericValueChart LoadNumericValueChart(NumericValueChartData chartData, Cockpit cockpit)
        {
            // The binding is resolved before the object initializer because XAxis and YAxis are
            // looked up within it; the same class object is then assigned to Binding.
            Core.Entities.Domain.DomainClass binding = _bindingParser.LoadClass(chartData.Binding, cockpit.Solution);

            NumericValueChart numericValueChart = new NumericValueChart(cockpit)
            {
                Id = chartData.Id,
                Name = chartData.Title,
                Binding = binding,
                XAxis = _attributeParser.LoadComplexAttribute(chartData.XAxis, cockpit.Solution, binding),
                YAxis = _attributeParser.LoadComplexAttribute(chartData.YAxis, cockpit.Solution, binding),
                FilterFile = chartData.FilterFile,
                Endpoint = _routeParser.LoadEndpoint(chartData.Endpoint),
                Color = new Color
                {
                    Value = chartData.Color
                },
                IsPrintable = chartData.IsPrintable
            };

            _chartButtonParser.LoadButtons(numericValueChart, chartData);

            _customPropertiesParser.LoadCustomProperties(numericValueChart, chartData);

            return numericValueChart;
        }

        internal NumericValueChartData SaveNumericValueChart(NumericValueChart chart)
        {
            NumericValueChartData chartData = new NumericValueChartData
            {
                Id = chart.Id,
                Title = chart.Name,
                Binding = _bindingParser.SaveClass(chart.Binding),
                XAxis = _attributeParser.SaveComplexAttribute(chart.XAxis),
                YAxis = _attributeParser.SaveComplexAttribute(chart.YAxis),
                FilterFile = chart.FilterFile,
                Endpoint = _routeParser.SaveEndpoint(chart.Endpoint),
                Color = chart.Color.Value,
                IsPrintable = chart.IsPrintable
            };

            _chartButtonParser.SaveButtons(chart, chartData);

            _customPropertiesParser.SaveCustomProperties(chart, chartData);

            return chartData;
        }
    }
}
