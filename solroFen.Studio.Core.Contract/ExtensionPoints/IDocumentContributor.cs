namespace solroFen.Studio.Core.Contract.ExtensionPoints
{
	/// <summary>
	/// Implemented by components that contribute editors or documents.
	/// </summary>
	public interface IDocumentContributor
	{
		void RegisterDocuments(IDocumentRegistry registry);

		void UnregisterDocuments(IDocumentRegistry registry);
	}
}
