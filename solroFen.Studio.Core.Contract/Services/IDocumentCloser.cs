using solroFen.Studio.Core.Entities;
using System.Threading.Tasks;

namespace solroFen.Studio.Core.Contract.Services
{
    /// <summary>
    /// Closes documents.
    /// </summary>
    public interface IDocumentCloser
    {
        /// <summary>
        /// Closes a document forcibly.
        /// </summary>
        /// <param name="document">The document to close.</param>
        void ForceCloseDocument(Document document);

        /// <summary>
        /// Closes a document.
        /// </summary>
        /// <param name="document">The document to close.</param>
        /// <returns>A flag indicating whether the task was successfully completed.</returns>
        Task<bool> CloseDocumentAsync(Document document);

        /// <summary>
        /// Closes all documents.
        /// </summary>
        /// <returns>A flag indicating whether the task was successfully completed.</returns>
        Task<bool> CloseAllDocumentsAsync();

        /// <summary>
        /// Closes all documents except for the specified one.
        /// </summary>
        /// <param name="document">The document to not be closed.</param>
        /// <returns>A flag indicating whether the task was successfully completed.</returns>
        Task<bool> CloseAllDocumentsExceptAsync(Document document);
    }
}
