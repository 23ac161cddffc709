using System;

namespace solroFen.Studio.Core.Contract.Services
{
    /// <summary>
    /// Interface that defines a service that accepts setting queries.
    /// </summary>
    public interface ISettingsProvider
    {
        /// <summary>
        /// Raised when the settings chage.
        /// </summary>
        event EventHandler SettingsChanged;

        /// <summary>
        /// Gets a setting by its key.
        /// </summary>
        /// <typeparam name="T">The type of the setting.</typeparam>
        /// <param name="key">The key of the setting.</param>
        /// <returns>The setting.</returns>
        T LoadSetting<T>(string key);

        /// <summary>
        /// Saves a setting.
        /// </summary>
        /// <typeparam name="T">The type of the setting to save.</typeparam>
        /// <param name="key">The key of the setting to save.</param>
        /// <param name="value">The value of the setting to save.</param>
        void SaveSetting<T>(string key, T value);
    }
}
