using solroFen.Studio.Core.Entities;

namespace solroFen.Studio.Core.Contract.Presentation
{
	/// <summary>
	/// Interface that helps presenting contents in the application.
	/// </summary>
	public interface IDocumentPresenter
	{
		/// <summary>
		/// Shows an already existing document using an id.
		/// </summary>
		/// <param name="id">The id of the document.</param>
		/// <returns>The <see cref="Document"/> instance.</returns>
		Document ShowDocument(string id);

		/// <summary>
		/// Opens a document control.
		/// </summary>
		/// <param name="documentControl">The document control to open.</param>
		/// <returns>A value indicating whether the document was open successfully.</returns>
		bool OpenDocument(object documentControl);

		/// <summary>
		/// Activates an already opened <see cref="Document"/>.
		/// </summary>
		/// <param name="document">The document to activate.</param>
		void ActivateDocument(Document document);


		/// <summary>
		/// Closes an opened <see cref="Document"/>.
		/// </summary>
		/// <param name="document">The document to close.</param>
		void CloseDocument(Document document);

		/// <summary>
		/// Gets the last focused document.
		/// </summary>
		/// <returns>The last focused document.</returns>
		Document GetLastFocusedDocument();
	}
}
