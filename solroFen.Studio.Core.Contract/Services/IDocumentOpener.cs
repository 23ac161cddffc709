/*
 * Opens a document given only its string id.
 */
namespace solroFen.Studio.Core.Contract.Services
{
    public interface IDocumentOpener
    {
        void OpenDocument(string id);
    }
}
