using solroFen.Studio.Core.Contract.Documents;

namespace solroFen.Studio.Core.Contract.Docking
{
	/// <summary>
	/// A document that edits a file through an editor manager.
	/// </summary>
	public interface IDockableEditor : IDockableDocument
	{
		IEditorManager Manager { get; }
	}
}
