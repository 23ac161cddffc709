/*
 * Extends the studio combo box with two dependency properties: a flag that defaults to false and
 * an untyped fallback value that defaults to null.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using solroFen.Studio.Core.Contract.Controls;

namespace solroFen.Studio.Core.Properties;

class PropertyComboBox : StudioComboBox
{
    #region Abhängigkeitseigenschaften

    public bool ShowDiffFallback
    {
        get => (bool)GetValue(ShowDiffFallbackProperty);
        // SetCurrentValue changes the effective value without replacing a binding or local value
        // set in XAML, so assigning from code leaves such a binding in place.
        set => SetCurrentValue(ShowDiffFallbackProperty, value);
    }

    public static readonly DependencyProperty ShowDiffFallbackProperty =
        DependencyProperty.Register(nameof(ShowDiffFallback), typeof(bool), typeof(PropertyComboBox), new UIPropertyMetadata(false));

    public object DiffFallback
    {
        get => GetValue(DiffFallbackProperty);
        set => SetCurrentValue(DiffFallbackProperty, value);
    }

    public static readonly DependencyProperty DiffFallbackProperty =
        DependencyProperty.Register(nameof(DiffFallback), typeof(object), typeof(PropertyComboBox), new UIPropertyMetadata(null));

    #endregion
}
