/*
 * Converts a numeric value chart into a bar chart in "objects" mode for export. The binding, X and
 * Y axis paths, filter file, endpoint and a single color are taken from the chart, and each button
 * becomes an activator. Custom properties are attached once the chart is otherwise complete.
 */
using solroFen.Studio.Web.Json;

namespace solroFen.Studio.Web.Export.CockpitItems
{
    using Entities;
    using System.Collections.Generic;
    using solroFen.Studio.Web.Export.WorkflowItems;

    /// <summary>
    /// Represents a <see cref="NumericValueChart" /> for export.
    /// </summary>
    internal class NumericValueChartExporter
    {
        #region Fields

        private readonly CockpitActionExporter _actionExporter;
        private readonly ButtonClassExporter _buttonClassExporter;
        private readonly CustomPropertyExporter _customPropertyExporter;
        private readonly IconExporter _iconExporter;
        private readonly EndpointExporter _endpointExporter;

        #endregion
        #region Constructors

        public NumericValueChartExporter(CockpitActionExporter cockpitActionExporter, ButtonClassExporter buttonClassExporter, IconExporter iconExporter, EndpointExporter endpointExporter, CustomPropertyExporter customPropertyExporter)
        {
            _actionExporter = cockpitActionExporter;
            _iconExporter = iconExporter;
            _buttonClassExporter = buttonClassExporter;
            _endpointExporter = endpointExporter;
            _customPropertyExporter = customPropertyExporter;
        }

        #endregion
        #region Methods

        /// <summary>
        /// The X and Y axes are the text of the axis attributes and stay null when an axis is
        /// unset. No per-segment filters are produced, and the color sits directly on the chart
        /// instead of in ColorSettings.
        /// </summary>
        internal Json.Chart ExportChart(NumericValueChart chart)
        {
            Json.Chart result = new Json.Chart
            {
                Type = "bar",
                BarMode = "objects",
                ListHead = new ChartHeader
                {
                    Title = chart.Name,
                    Activators = ExportActivators(chart)
                },
                Binding = chart.Binding?.Name,
                XAxis = chart.XAxis?.ToString(),
                YAxis = chart.YAxis?.ToString(),
                Filter = new ChartFilter
                {
                    File = chart.FilterFile
                },
                Endpoint = _endpointExporter.ExportEndpoint(chart.Endpoint),
                Color = chart.Color.Value,
                IsPrintable = chart.IsPrintable
            };

            // This is called after the initializer, so the custom property exporter sees the
            // finished chart.
            result.CustomProperties = _customPropertyExporter.ExportCustomProperties(chart, result);

            return result;
        }

        /// <summary>
        /// Builds one activator per button, in button order. The icon, button class and action are
        /// each delegated to the injected exporters, and the action exporter also receives the
        /// button itself. An empty button list yields an empty list.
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

        #endregion
    }
}
