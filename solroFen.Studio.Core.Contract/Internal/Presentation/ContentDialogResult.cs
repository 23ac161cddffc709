namespace solroFen.Studio.Core.Contract.Internal.Presentation
{
    /// <summary>
    /// Represents the result of a content dialog.
    /// </summary>
    public enum ContentDialogResult
    {
        /// <summary>
        /// No result.
        /// </summary>
        None = 0,

        /// <summary>
        /// The primary action was chosen.
        /// </summary>
        Primary = 1,

        /// <summary>
        /// The secondary action was chosen.
        /// </summary>
        Secondary = 2,

        /// <summary>
        /// The dialog was closed without a choice; the same result as <see cref="None"/>.
        /// </summary>
        Cancel = None,
    }
}
