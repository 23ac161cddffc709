namespace solroFen.Studio.Core.Contract.Internal.Components
{
    /// <summary>
    /// Finds extensions that can be installed and installs them.
    /// </summary>
    public interface IExtensionDiscoveryStrategy
    {
        /// <summary>
        /// Discovers and retrieves a collection of extensions available for use.
        /// </summary>
        Task<IEnumerable<Extension>> DiscoverExtensionsAsync();

        /// <summary>
        /// Installs the specified extension.
        /// </summary>
        /// <param name="extension">The extension to be installed.</param>
        /// <returns>A task representing the asynchronous operation. The task result contains the path where the extension has been installed.</returns>
        Task<string> InstallExtensionAsync(Extension extension);
    }
}
