/*
 * Maps a HistoryGroup value to its translated header text for one-way WPF bindings. Pinned, Today,
 * Yesterday, ThisWeek and ThisMonth each get their own string, and any other enum value falls back
 * to the Older header.
 */
using System.Globalization;
using System.Windows.Data;

namespace solroFen.Studio.Core.Start
{
    public class GroupHeaderConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value is HistoryGroup historyGroup)
            {
                return historyGroup switch
                {
                    HistoryGroup.Pinned => Resources.Translations.Translations.GroupHeaderPinned,
                    HistoryGroup.Today => Resources.Translations.Translations.GroupHeaderToday,
                    HistoryGroup.Yesterday => Resources.Translations.Translations.GroupHeaderYesterday,
                    HistoryGroup.ThisWeek => Resources.Translations.Translations.GroupHeaderThisWeek,
                    HistoryGroup.ThisMonth => Resources.Translations.Translations.GroupHeaderThisMonth,
                    _ => Resources.Translations.Translations.GroupHeaderOlder,
                };
            }
            // Anything that is not a HistoryGroup, including null, gets an empty header instead of
            // an exception.
            return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
