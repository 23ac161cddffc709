using System.Windows.Data;

namespace solroFen.Studio.Core.Properties.CustomProperties
{
    /// <summary>
    /// Convert passes the value through; ConvertBack turns a decimal from the editor into the
    /// double that Double properties hold.
    /// </summary>
    public class DecimalConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is decimal d)
            {
                return (double)d;
            }

            return value;
        }
    }
}
