/*
 * Marks a divider in a menu list: Group names the group that owns it, and Alignment says which
 * edge of that group it sits on.
 */
namespace solroFen.Studio.Core.Menus
{
    public class SeparatorViewModel : IMenuItem
    {
        public string Group { get; }
        public SeparatorAlignment Alignment { get; }

        public SeparatorViewModel(string group, SeparatorAlignment alignment)
        {
            Group = group;
            Alignment = alignment;
        }
    }
}
