/*
 * Holds the nearest lower and higher sibling group names found on either side of a menu item's
 * group.
 */
namespace solroFen.Studio.Core.Menus
{
    internal class AdjacentGroupNames
    {
        public string Previous { get; }
        public string Next { get; }

        public AdjacentGroupNames(string previous, string next)
        {
            Previous = previous;
            Next = next;
        }
    }
}
