/*
 * Converts a donut chart into a "pie" chart for export. The header activators come from the
 * chart's buttons. The binding, filter attribute, filter file and endpoint come from the chart
 * itself, and each segment becomes a filter entry holding its value and name. The color attribute
 * is joined onto the filter attribute path when both exist, and the segment count is written into
 * the color settings. Custom properties are attached last, once the chart is built.
 */
using solroFen.Studio.Web.Json;

namespace solroFen.Studio.Web.Export.CockpitItems
{
    using Entities;
    using System.Collections.Generic;
    using System.Linq;
    using solroFen.Studio.Web.Export.WorkflowItems;

    /// <summary>
    /// Represents a <see cref="Entities.DonutChart" /> for export.
    /// </summary>
    internal class DonutChartExporter
    {
        #region Fields

        private readonly CockpitActionExporter _actionExporter;
        private readonly ButtonClassExporter _buttonClassExporter;
        private readonly CustomPropertyExporter _customPropertyExporter;
        private readonly IconExporter _iconExporter;
        private readonly EndpointExporter _endpointExporter;

        #endregion
        #region Constructors

        public DonutChartExporter(CockpitActionExporter cockpitActionExporter, ButtonClassExporter buttonClassExporter, IconExporter iconExporter, EndpointExporter endpointExporter, CustomPropertyExporter customPropertyExporter)
        {
            _actionExporter = cockpitActionExporter;
            _buttonClassExporter = buttonClassExporter;
            _iconExporter = iconExporter;
            _endpointExporter = endpointExporter;
            _customPropertyExporter = customPropertyExporter;
        }

        #endregion
        #region Methods

        internal Json.Chart ExportChart(DonutChart chart)
        {
            // Amount is the segment count, for example 3 for three segments, set next to the
            // single main color. UseDisplayColor is true exactly when a color attribute is set,
            // whatever ExportColorAttribute makes of it.
            Json.Chart result = new Json.Chart
            {
                Type = "pie",
                ListHead = new ChartHeader
                {
                    Title = chart.Name,
                    Activators = ExportActivators(chart)
                },
                Binding = chart.Binding?.Name,
                FilterAttribute = chart.Attribute?.ToString(),
                ColorAttribute = ExportColorAttribute(chart),
                UseDisplayColor = chart.ColorAttribute != null,
                Filter = new ChartFilter
                {
                    File = chart.FilterFile
                },
                ColorSettings = new ColorSettings
                {
                    MainColor = chart.Color.Value,
                    Amount = chart.Segments.Count
                },
                Endpoint = _endpointExporter.ExportEndpoint(chart.Endpoint),
                ChartFilters = ExportChartFilters(chart.Segments),
                IsPrintable = chart.IsPrintable
            };

            result.CustomProperties = _customPropertyExporter.ExportCustomProperties(chart, result);

            return result;
        }

        /// <summary>
        /// Returns null when there is no color attribute. When both paths render as text, they are
        /// joined with a dot: attribute "Order" and color attribute "Status" give "Order.Status".
        /// If either text is null, the color attribute's own text is returned as it is.
        /// </summary>
        private string ExportColorAttribute(DonutChart chart)
        {
            if (chart.ColorAttribute == null)
            {
                return null;
            }

            string sourceClassPath = chart.Attribute?.ToString();
            string attributePath = chart.ColorAttribute?.ToString();
            if (sourceClassPath == null || attributePath == null)
            {
                return chart.ColorAttribute?.ToString();
            }

            return sourceClassPath + "." + attributePath;
        }

        /// <summary>
        /// Uses the same button-to-activator mapping as the other chart exporters: one activator
        /// per button, in button order, and an empty list rather than null.
        /// </summary>
        private List<ChartActivator> ExportActivators(Chart chart)
        {
            List<ChartActivator> result = new List<ChartActivator>();
            foreach (var chartButton in chart.Buttons)
            {
                ChartActivator activator = new ChartActivator
                {
                    Name = chartButton.Name,
                    Icon = _iconExporter.ExportIcon(chartButton.ButtonIcon),
                    Class = _buttonClassExporter.ExportButtonClass(chartButton.Class),
                    Action = _actionExporter.ExportCockpitAction(chartButton.Action, chartButton)
                };

                activator.CustomProperties = _customPropertyExporter.ExportCustomProperties(chartButton, activator);

                result.Add(activator);
            }

            return result;
        }

        /// <summary>
        /// Returns null rather than an empty list when there are no segments, so a donut without
        /// segments leaves ChartFilters null. Each segment maps only its value, as PitId, and its
        /// name; no binding, endpoint or color is set per segment.
        /// </summary>
        private List<ChartSegment> ExportChartFilters(IEnumerable<DonutSegment> segments)
        {
            if (!segments.Any())
            {
                return null;
            }

            List<ChartSegment> result = new List<ChartSegment>();
            foreach (var segment in segments)
            {
                result.Add(new ChartSegment
                {
                    PitId = segment.Value,
                    Name = segment.Name
                });
            }

            return result;
        }

        #endregion
    }
}
