/*
 * Converts between the entity color, which holds a string value, and a WPF SolidColorBrush for
 * data binding. Anything the converter cannot handle is returned unchanged.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace solroFen.Studio.Web.CockpitEditor.Resources
{
    public class ColorToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is Core.Entities.Color color)
            {
                // Black is mapped to null, so a binding receives no brush rather than a black one.
                if (color.Value == "#000000")
                {
                    return null;
                }
                try
                {
                    // A Value that the WPF color converter cannot parse is caught, and the
                    // original color object is returned below.
                    return new SolidColorBrush((Color)ColorConverter.ConvertFromString(color.Value));
                }
                catch (Exception)
                {
                }
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is SolidColorBrush brush)
            {
                // Alpha is dropped: a half-transparent red brush comes back as #FF0000. A black
                // brush becomes #000000, which Convert then turns into null.
                return new Core.Entities.Color { Value = $"#{brush.Color.R:X2}{brush.Color.G:X2}{brush.Color.B:X2}" };
            }

            return value;
        }
    }
}
