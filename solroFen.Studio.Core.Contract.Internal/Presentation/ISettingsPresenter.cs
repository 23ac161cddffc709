namespace solroFen.Studio.Core.Contract.Internal.Presentation
{
    /// <summary>
    /// Represents a settings presenter.
    /// </summary>
    public interface ISettingsPresenter
    {
        /// <summary>
        /// Shows the settings.
        /// </summary>
        /// <param name="settingsId">The optional settings ID.</param>
        void ShowSettings(string? settingsId = null);
    }
}
