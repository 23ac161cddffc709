/*
 * Converts donut chart widgets between DonutChartData and the DonutChart entity in both
 * directions. On load, the binding class is resolved from the cockpit's solution first. Both the
 * value attribute and the colour attribute are then resolved relative to that class. Buttons and
 * segments are added after the chart exists, since each refers to the chart, and custom properties
 * come last. The stored Title maps to Name for the chart and for every segment. Width is not
 * handled here, because CockpitParser copies it for all widget types.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.Parsing
{
    internal class DonutChartParser
    {
        private readonly CustomPropertiesParser _customPropertiesParser = new CustomPropertiesParser();
        private readonly ClassParser _bindingParser = new ClassParser();
        private readonly AttributeParser _attributeParser = new AttributeParser();
        private readonly EndpointParser _endpointParser = new EndpointParser();
        private readonly ChartButtonParser _chartButtonParser = new ChartButtonParser();

        public DonutChartParser()
        {
        }

        internal DonutChart LoadDonutChart(DonutChartData chartData, Cockpit cockpit)
        {
            var bindingClass = _bindingParser.LoadClass(chartData.Binding, cockpit.Solution);
            // Color wraps the stored value in a new Color object. Saving reads chart.Color.Value
            // back, so Color must be non-null when saving.
            var donutChart = new DonutChart(cockpit)
            {
                Id = chartData.Id,
                Name = chartData.Title,
                Binding = bindingClass,
                Attribute = _attributeParser.LoadComplexAttribute(chartData.Attribute, cockpit.Solution, bindingClass),
                ColorAttribute = _attributeParser.LoadComplexAttribute(chartData.ColorAttribute, cockpit.Solution, bindingClass),
                Endpoint = _endpointParser.LoadEndpoint(chartData.Endpoint),
                Color = new Color { Value = chartData.Color },
                FilterFile = chartData.FilterFile,
                IsPrintable = chartData.IsPrintable
            };

            _chartButtonParser.LoadButtons(donutChart, chartData);
            LoadSegments(donutChart, chartData);

            _customPropertiesParser.LoadCustomProperties(donutChart, chartData);
            return donutChart;
        }

        private void LoadSegments(DonutChart donutChart, DonutChartData donutChartData)
        {
            // Segments keep their stored order, and each gets the chart as its parent. Segments
            // must not be null, because foreach over null throws.
            foreach (var segmentData in donutChartData.Segments)
            {
                donutChart.Segments.Add(new DonutSegment(donutChart)
                {
                    Id = segmentData.Id,
                    Name = segmentData.Title,
                    Value = segmentData.Value
                });
            }
        }

        internal DonutChartData SaveDonutChart(DonutChart chart)
        {
            // Name is written back under Title, and Color is unwrapped to its plain value.
            var donutChartData = new DonutChartData
            {
                Id = chart.Id,
                Title = chart.Name,
                Binding = _bindingParser.SaveClass(chart.Binding),
                Attribute = _attributeParser.SaveComplexAttribute(chart.Attribute),
                ColorAttribute = _attributeParser.SaveComplexAttribute(chart.ColorAttribute),
                Endpoint = _endpointParser.SaveEndpoint(chart.Endpoint),
                Color = chart.Color.Value,
                FilterFile = chart.FilterFile,
                IsPrintable = chart.IsPrintable
            };

            SaveSegments(chart, donutChartData);
            _chartButtonParser.SaveButtons(chart, donutChartData);
            _customPropertiesParser.SaveCustomProperties(chart, donutChartData);
            return donutChartData;
        }

        private void SaveSegments(DonutChart donutChart, DonutChartData donutChartData)
        {
            // Segments are written in list order, so they load back in the same order.
            foreach (var segment in donutChart.Segments)
            {
                donutChartData.Segments.Add(new DonutSegmentData
                {
                    Id = segment.Id,
                    Title = segment.Name,
                    Value = segment.Value
                });
            }
        }
    }
}
