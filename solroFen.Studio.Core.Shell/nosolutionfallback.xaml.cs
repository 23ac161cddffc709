/*
 * Control with a bindable Description text, null by default. Its setter uses SetCurrentValue, so
 * setting it from code keeps any binding on the property.
 */
using System.Windows;
using System.Windows.Controls;

namespace solroFen.Studio.Core.Shell;

public class NoSolutionFallback : Control
{
    public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register("Description", typeof(string), typeof(NoSolutionFallback), new UIPropertyMetadata(null));

    public string Description
    {
        get => (string)GetValue(DescriptionProperty);
        set => SetCurrentValue(DescriptionProperty, value);
    }
}
