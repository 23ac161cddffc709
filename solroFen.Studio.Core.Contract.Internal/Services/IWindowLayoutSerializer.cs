namespace solroFen.Studio.Core.Contract.Internal.Services
{
    /// <summary>
    /// Loads and saves window layouts stored as JSON.
    /// </summary>
    public interface IWindowLayoutSerializer
    {
        /// <summary>
        /// Falls back to the default layout when no active layout is available.
        /// </summary>
        void LoadActiveOrDefaultWindowLayout();

        void LoadDefaultWindowLayout();

        /// <summary>
        /// Loads the window layout from the specified JSON string.
        /// </summary>
        /// <param name="windowLayoutJson">The window layout.</param>
        /// <returns>Whether the window layout could be loaded.</returns>
        bool LoadWindowLayout(string windowLayoutJson);

        /// <summary>
        /// Saves the current window layout.
        /// </summary>
        void SaveWindowLayout();

        /// <summary>
        /// Gets the current window layout as a JSON string.
        /// </summary>
        /// <returns>The current window layout as a JSON string.</returns>
        string GetCurrentWindowLayout();
    }
}
