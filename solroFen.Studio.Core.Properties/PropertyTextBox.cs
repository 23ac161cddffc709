/*
 * Adds a true/false flag and a value of any type to StudioTextBox as bindable dependency
 * properties, whose setters keep any binding already in place.
 */
using solroFen.Studio.Core.Contract.Controls;
using System.Windows;

namespace solroFen.Studio.Core.Properties
{
    public class PropertyTextBox : StudioTextBox
    {
        /// <summary>
        /// Defaults to false, so the flag stays off until a style, binding or setter turns it on.
        /// </summary>
        public static readonly DependencyProperty ShowDiffFallbackProperty = DependencyProperty.Register(nameof(ShowDiffFallback), typeof(bool), typeof(PropertyTextBox), new UIPropertyMetadata(false));
        /// <summary>
        /// Typed as object with a null default, so any value can be bound and readers must handle
        /// null.
        /// </summary>
        public static readonly DependencyProperty DiffFallbackProperty = DependencyProperty.Register(nameof(DiffFallback), typeof(object), typeof(PropertyTextBox), new UIPropertyMetadata(null));

        public bool ShowDiffFallback
        {
            get => (bool)GetValue(ShowDiffFallbackProperty);

            // SetCurrentValue changes the value without replacing a binding on the property, so
            // setting it from code keeps bindings working.
            set => SetCurrentValue(ShowDiffFallbackProperty, value);
        }

        public object? DiffFallback
        {
            get => GetValue(DiffFallbackProperty);
            set => SetCurrentValue(DiffFallbackProperty, value);
        }
    }
}
