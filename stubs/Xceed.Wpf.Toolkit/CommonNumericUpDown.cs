// Stand-in for Extended.Wpf.Toolkit (Xceed, not served here): only the members solroFen Studio uses.
using System.Globalization;
using System.Numerics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]
[assembly: XmlnsPrefix("http://schemas.xceed.com/wpf/xaml/toolkit", "xctk")]

namespace Xceed.Wpf.Toolkit;

/// <summary>
/// A number field: a text box whose text follows <see cref="Value"/> (empty for null) and whose Up
/// and Down keys add or take one. Text that is no number of its kind leaves the value as it is.
/// </summary>
public abstract class CommonNumericUpDown<T> : TextBox where T : struct, INumber<T>
{
    public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
        nameof(Value), typeof(T?), typeof(CommonNumericUpDown<T>),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

    private bool _updatingText;
    private bool _updatingValue;

    public T? Value
    {
        get => (T?)GetValue(ValueProperty);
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
            else if (T.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out var value))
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
            SetCurrentValue(ValueProperty, (Value ?? T.Zero) + (e.Key == Key.Up ? T.One : -T.One));
            e.Handled = true;
        }
    }

    private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var upDown = (CommonNumericUpDown<T>)d;
        if (upDown._updatingValue)
        {
            return;
        }

        var text = ((T?)e.NewValue)?.ToString(null, CultureInfo.CurrentCulture) ?? string.Empty;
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
