using solroFen.Studio.Core.Contract.Documents;
using solroFen.Studio.Core.Entities;

namespace solroFen.Studio.Core.Contract.ExtensionPoints
{
	/// <summary>
	/// Registry of the editors: an editor id bound to the file extensions it opens and the manager
	/// that creates it. ".*" stands for every extension.
	/// </summary>
	public interface IEditorRegistry
	{
		void RegisterEditor<TEditor, TEditorManager>(string id, params string[] supportedFileExtensions)
			where TEditor : Editor
			where TEditorManager : IEditorManager;

		void UnregisterEditor(string id);
	}
}
