using System.Collections;

namespace solroFen.Studio.Core.Menus
{
    /// <summary>
    /// Orders by group case-insensitively, then by priority within a group, with an Above separator
    /// before the group's items and a Below separator after them.
    /// </summary>
    internal class MenuNodeComparer : IComparer<IMenuItem>, IComparer
    {
        public int Compare(object? first, object? second) => Compare(first as IMenuItem, second as IMenuItem);

        public int Compare(IMenuItem? first, IMenuItem? second)
        {
            var compareValue = string.Compare(first?.Group, second?.Group, StringComparison.OrdinalIgnoreCase);
            if (compareValue == 0)
            {
                switch (first, second)
                {
                    // both are MenuItems
                    case (MenuItemViewModel firstMenuItem, MenuItemViewModel secondMenuItem):
                        // Lower priority comes first; subtraction can overflow for priorities near
                        // the int limits.
                        return firstMenuItem.Priority - secondMenuItem.Priority;

                    // both are Separators
                    case (SeparatorViewModel firstSeparator, SeparatorViewModel secondSeparator):
                        // Within a group, Above (1) sorts ahead of Below (0).
                        return (int)secondSeparator.Alignment - (int)firstSeparator.Alignment;

                    // first is a Separator, but second is a MenuItem
                    case (SeparatorViewModel firstSeparator2, var sm):
                        return Compare(firstSeparator2);

                    // first is a MenuItem, but second is a Separator
                    case (var fm, SeparatorViewModel secondSeparator2):
                        return -1 * Compare(secondSeparator2);
                }
            }
            return compareValue;
        }

        /// <summary>
        /// Above sorts before a same-group item and Below after it, which places the divider at the
        /// group's edge.
        /// </summary>
        private int Compare(SeparatorViewModel separator) => separator.Alignment == SeparatorAlignment.Above ? -1 : 1;
    }
}
