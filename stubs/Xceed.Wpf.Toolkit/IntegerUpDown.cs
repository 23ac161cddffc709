// Stand-in for Extended.Wpf.Toolkit (Xceed, not served here): only the members solroFen Studio uses.
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]
[assembly: XmlnsPrefix("http://schemas.xceed.com/wpf/xaml/toolkit", "xctk")]

namespace Xceed.Wpf.Toolkit;

/// <summary>
/// A whole-number field: a text box whose text follows <see cref="Value"/> (empty for null) and
/// whose Up and Down keys add or take one. Text that is no whole number leaves the value as it is.
/// </summary>
public class IntegerUpDown : TextBox
{
    public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
        nameof(Value), typeof(int?), typeof(IntegerUpDown),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

    private bool _updatingText;
    private bool _updatingValue;

    public int? Value
    {
        get => (int?)GetValue(ValueProperty);
        set => SetValue(ValueProperty, value);
    }

    protected override void OnTextChanged(TextChangedEventArgs e)
    {
        base.OnTextChanged(e);
        if (_updatingText)
        {
            return;
        }

        // The text being typed is kept as it is (no rewriting of "007" to "7" under the caret).
        _updatingValue = true;
        try
        {
            if (string.IsNullOrWhiteSpace(Text))
            {
                SetCurrentValue(ValueProperty, null);
            }
            else if (int.TryParse(Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out var value))
            {
                SetCurrentValue(ValueProperty, value);
            }
        }
        finally
        {
            _updatingValue = false;
        }
    }

    protected override void OnPreviewKeyDown(KeyEventArgs e)
    {
        base.OnPreviewKeyDown(e);
        if (e.Key is Key.Up or Key.Down)
        {
            SetCurrentValue(ValueProperty, (Value ?? 0) + (e.Key == Key.Up ? 1 : -1));
            e.Handled = true;
        }
    }

    private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var upDown = (IntegerUpDown)d;
        if (upDown._updatingValue)
        {
            return;
        }

        var text = ((int?)e.NewValue)?.ToString(CultureInfo.CurrentCulture) ?? string.Empty;
        if (upDown.Text == text)
        {
            return;
        }

        upDown._updatingText = true;
        try
        {
            upDown.Text = text;
        }
        finally
        {
            upDown._updatingText = false;
        }
    }
}
