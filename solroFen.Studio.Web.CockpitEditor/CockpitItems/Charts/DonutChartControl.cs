/*
 * Chart control that adds a bindable IconColor brush property with default metadata.
 */
using System.Windows;
using System.Windows.Media;

namespace solroFen.Studio.Web.CockpitEditor.CockpitItems.Charts
{
    public class DonutChartControl : ChartControl
    {
        public static readonly DependencyProperty IconColorProperty = DependencyProperty.Register(
            nameof(IconColor),
            typeof(Brush),
            typeof(DonutChartControl),
            new PropertyMetadata()
        );

        public Brush IconColor
        {
            get => (Brush)GetValue(IconColorProperty);
            // SetCurrentValue changes the value without discarding a binding or style that
            // supplies it.
            set => SetCurrentValue(IconColorProperty, value);
        }

        public DonutChartControl()
        {
        }
    }
}
