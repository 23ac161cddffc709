namespace solroFen.Studio.Web.CockpitEditor.CockpitItems.Charts
{
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// Represents a control to visualize a numeric value chart for the cockpit editor.
    /// </summary>
    public class NumericValueChartControl : ChartControl
    {
        /// <summary>
        /// Identifies the <see cref="IconColor" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty IconColorProperty = DependencyProperty.Register(nameof(NumericValueChartControl.IconColor), typeof(Brush), typeof(NumericValueChartControl), new PropertyMetadata());

        /// <summary>
        /// Gets or sets the color of the icon of the visualized value.
        /// </summary>
        /// <value>The icon color.</value>
        public Brush IconColor
        {
            get => (Brush)this.GetValue(NumericValueChartControl.IconColorProperty);
            // SetCurrentValue keeps any binding or style value source in place instead of
            // replacing it with a local value.
            set => this.SetCurrentValue(NumericValueChartControl.IconColorProperty, value);
        }
    }
}
