/*
 * Orders start-page history entries for the collection view's custom sort. Entries are ordered
 * first by the numeric order of their HistoryGroup enum values, and then newest first within the
 * same group.
 */
namespace solroFen.Studio.Core.Start
{
    internal class HistoryItemComparer : IComparer<HistoryItemViewModel>, System.Collections.IComparer
    {
        public int Compare(HistoryItemViewModel? first, HistoryItemViewModel? second)
        {
            if (first is null && second is null)
            {
                return 0;
            }
            // A null entry sorts before any non-null entry, and two nulls compare as equal.
            if (first is null)
            {
                return -1;
            }
            if (second is null)
            {
                return 1;
            }

            if (first.HistoryGroup < second.HistoryGroup)
            {
                return -1;
            }

            if (first.HistoryGroup > second.HistoryGroup)
            {
                return 1;
            }

            // Negating CompareTo gives descending order, so within one group an item opened
            // yesterday comes before one opened last week.
            return first.LastOpened.CompareTo(second.LastOpened) * -1;
        }

        public int Compare(object? x, object? y)
        {
            if (x is HistoryItemViewModel solutionViewModelX &&
                y is HistoryItemViewModel solutionViewModelY)
            {
                return Compare(solutionViewModelX, solutionViewModelY);
            }

            // In the non-generic overload, any pair that is not two view models compares as equal.
            return 0;
        }
    }
}
