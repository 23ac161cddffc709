/*
 * Convert hands the bound value over unchanged, and ConvertBack throws NotImplementedException, so
 * a binding that writes back to its source through this converter would throw.
 */
using System.Windows.Data;

namespace solroFen.Studio.Core.Properties.Converters
{
    public class TestConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
