namespace solroFen.Studio.Core.Contract.Internal.Components
{
    /// <summary>
    /// Lists available extensions and installs or uninstalls them; an extension is identified by
    /// name and version.
    /// </summary>
    public interface IExtensionManager
    {
        /// <summary>
        /// Asynchronously retrieves all available extensions.
        /// </summary>
        /// <returns>A task representing the asynchronous operation. The task result contains a collection of available <see cref="Extension"/> objects.</returns>
        Task<IEnumerable<Extension>> GetAllAvailableExtensionsAsync();

        /// <summary>
        /// Determines whether a specific extension is installed.
        /// </summary>
        /// <param name="extension">The extension to check for installation.</param>
        /// <returns>True if the specified extension is installed; otherwise, false.</returns>
        bool IsExtensionInstalled(Extension extension);

        /// <summary>
        /// Asynchronously installs the specified extension.
        /// </summary>
        /// <param name="extension">The extension to be installed.</param>
        /// <returns>A task representing the asynchronous installation operation.</returns>
        Task InstallAsync(Extension extension);

        /// <summary>
        /// Uninstalls the specified extension.
        /// </summary>
        /// <param name="extension">The extension to be uninstalled.</param>
        void Uninstall(Extension extension);
    }
}
