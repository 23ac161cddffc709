/*
 * Adds two WPF dependency properties to a chart control: an untyped item sequence and a data
 * template that XAML can bind or style.
 */
using System.Windows;

namespace solroFen.Studio.Web.CockpitEditor.CockpitItems.Charts
{
    public class ClassChartControl : ChartControl
    {
        public ClassChartControl()
        {

        }

        /// <summary>
        /// The metadata is empty, so the default value is null and no change callback runs.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(System.Collections.IEnumerable), typeof(ClassChartControl), new PropertyMetadata());

        public System.Collections.IEnumerable ItemsSource
        {
            get
            {
                return (System.Collections.IEnumerable)GetValue(ClassChartControl.ItemsSourceProperty);
            }
            set
            {
                // SetCurrentValue changes the effective value without replacing its source, so a
                // binding set in XAML stays in place after code assigns this property.
                SetCurrentValue(ClassChartControl.ItemsSourceProperty, value);
            }
        }

        public static readonly DependencyProperty ItemTemplateProperty = DependencyProperty.Register("ItemTemplate", typeof(DataTemplate), typeof(ClassChartControl), new UIPropertyMetadata());

        public DataTemplate ItemTemplate
        {
            get
            {
                return (DataTemplate)GetValue(ClassChartControl.ItemTemplateProperty);
            }
            set
            {
                SetCurrentValue(ClassChartControl.ItemTemplateProperty, value);
            }
        }
    }
}
