/*
 * Converts an int to a double for the binding target and a double back to an int; any other value
 * passes through unchanged in both directions.
 */
using System.Windows.Data;

namespace solroFen.Studio.Core.Properties.Converters
{
    public class IntegerToDoubleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is int i)
            {
                return (double)i;
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is double d)
            {
                // The cast truncates toward zero, so 2.7 becomes 2 and -2.7 becomes -2.
                return (int)d;
            }

            return value;
        }
    }
}
