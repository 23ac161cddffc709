using System.Windows.Data;

namespace solroFen.Studio.Core.Properties.CustomProperties
{
    /// <summary>
    /// Convert hands the double that Double properties hold to the editor as a decimal;
    /// ConvertBack turns a decimal from the editor into that double.
    /// </summary>
    public class DecimalConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is double d)
            {
                return (decimal)d;
            }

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
