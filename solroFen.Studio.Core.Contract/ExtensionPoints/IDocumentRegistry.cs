namespace solroFen.Studio.Core.Contract.ExtensionPoints
{
	/// <summary>
	/// Registry of the documents: editors for files, and documents of type T shown by id.
	/// </summary>
	public interface IDocumentRegistry : IEditorRegistry
	{
		void RegisterDocument<T>(string id) where T : class;

		void UnregisterDocument(string id);
	}
}
