namespace solroFen.Studio.Core.Contract.Internal.Services
{
    /// <summary>
    /// Represents the what's new component.
    /// </summary>
    public interface IWhatsNew
    {
        /// <summary>
        /// Opens the what's new document if a new version has been detected.
        /// </summary>
        void OpenWhatsNewDocumentIfNewVersionDetected();
    }
}
