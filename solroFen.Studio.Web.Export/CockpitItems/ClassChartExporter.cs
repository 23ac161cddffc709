/*
 * Converts a class chart into a bar chart in "classes" mode for export. The chart's name becomes
 * the header title, each button becomes an activator and each segment becomes a chart filter.
 * Icons, button classes, actions, endpoints and custom properties are each handed to the injected
 * exporters. On every exported object, custom properties are attached last, once its other fields
 * are set.
 */
using solroFen.Studio.Web.Json;

namespace solroFen.Studio.Web.Export.CockpitItems
{
    using Entities;
    using System.Collections.Generic;
    using solroFen.Studio.Web.Export.WorkflowItems;

    /// <summary>
    /// Represents a <see cref="Entities.ClassChart" /> for export.
    /// </summary>
    internal class ClassChartExporter
    {
        #region Fields

        private readonly CockpitActionExporter _actionExporter;
        private readonly ButtonClassExporter _buttonClassExporter;
        private readonly CustomPropertyExporter _customPropertyExporter;
        private readonly IconExporter _iconExporter;
        private readonly EndpointExporter _endpointExporter;

        #endregion
        #region Constructors

        public ClassChartExporter(CockpitActionExporter actionExporter, ButtonClassExporter buttonClassExporter, IconExporter iconExporter, EndpointExporter endpointExporter, CustomPropertyExporter customPropertyExporter)
        {
            _buttonClassExporter = buttonClassExporter;
            _actionExporter = actionExporter;
            _endpointExporter = endpointExporter;
            _iconExporter = iconExporter;
            _customPropertyExporter = customPropertyExporter;
        }

        #endregion
        #region Methods

        /// <summary>
        /// The chart itself gets no binding, filter file or endpoint here. ExportChartFilters sets
        /// these per segment instead.
        /// </summary>
        internal Json.Chart ExportChart(ClassChart classChart)
        {
            Json.Chart result = new Json.Chart
            {
                Type = "bar",
                BarMode = "classes",
                ListHead = new ChartHeader
                {
                    Title = classChart.Name,
                    Activators = ExportActivators(classChart)
                },
                ChartFilters = ExportChartFilters(classChart),
                IsPrintable = classChart.IsPrintable
            };

            // This runs after the initializer, so the custom property exporter receives the fully
            // built chart.
            result.CustomProperties = _customPropertyExporter.ExportCustomProperties(classChart, result);
            return result;
        }

        /// <summary>
        /// Builds one activator per button, in the order of chart.Buttons. The action exporter also
        /// receives the button itself. A chart without buttons yields an empty list, not null.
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
        /// Yields one filter per segment, in source order, and an empty list when there are no
        /// segments. A segment without a binding gets a null Binding. Every segment takes the color
        /// of the whole chart rather than a color of its own, so all bars share one color.
        /// </summary>
        private List<ChartSegment> ExportChartFilters(ClassChart classChart)
        {
            List<ChartSegment> result = new List<ChartSegment>();
            foreach (var segment in classChart.Segments)
            {
                ChartSegment chartSegment = new ChartSegment
                {
                    Name = segment.Name,
                    Binding = segment.Binding?.Name,
                    Endpoint = _endpointExporter.ExportEndpoint(segment.Endpoint),
                    FilterFile = segment.FilterFile,
                    Color = classChart.Color.Value
                };

                chartSegment.CustomProperties = _customPropertyExporter.ExportCustomProperties(segment, chartSegment);

                result.Add(chartSegment);
            }

            return result;
        }

        #endregion
    }
}
