// Stand-in for Extended.Wpf.Toolkit (Xceed, not served here): only the members solroFen Studio uses.
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Xceed.Wpf.Toolkit;

/// <summary>
/// A decimal-number field: a text box whose text follows <see cref="Value"/> (empty for null) and
/// whose Up and Down keys add or take one. Text that is no number leaves the value as it is.
/// </summary>
public class DecimalUpDown : TextBox
{
    public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
        nameof(Value), typeof(decimal?), typeof(DecimalUpDown),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

    private bool _updatingText;
    private bool _updatingValue;

    public decimal? Value
    {
        get => (decimal?)GetValue(ValueProperty);
        set => SetValue(ValueProperty, value);
    }

    protected override void OnTextChanged(TextChangedEventArgs e)
    {
        base.OnTextChanged(e);
        if (_updatingText)
        {
            return;
        }

        // The text being typed is kept as it is (no rewriting of "1.50" to "1.5" under the caret).
        _updatingValue = true;
        try
        {
            if (string.IsNullOrWhiteSpace(Text))
            {
                SetCurrentValue(ValueProperty, null);
            }
            else if (decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out var value))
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
            SetCurrentValue(ValueProperty, (Value ?? 0m) + (e.Key == Key.Up ? 1m : -1m));
            e.Handled = true;
        }
    }

    private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var upDown = (DecimalUpDown)d;
        if (upDown._updatingValue)
        {
            return;
        }

        var text = ((decimal?)e.NewValue)?.ToString(CultureInfo.CurrentCulture) ?? string.Empty;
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
