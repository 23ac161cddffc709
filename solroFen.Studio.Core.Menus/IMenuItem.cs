namespace solroFen.Studio.Core.Menus
{
    public interface IMenuItem
    {
        /// <summary>
        /// The grouping key shared by items and separators; ordering and separator placement
        /// compare it case-insensitively.
        /// </summary>
        string Group { get; }
    }

    /// <summary>
    /// Defines the possible separator visual alignment to be aquainted when creating a separator.
    /// </summary>
    public enum SeparatorAlignment
    {
        /// <summary>
        /// The separator should be displayed below the command.
        /// </summary>
        Below = 0,

        /// <summary>
        /// The separator should be displayed above the command.
        /// </summary>
        Above = 1
    }
}
