using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using System;
using System.Threading.Tasks;

namespace solroFen.Studio.Core.Contract.Documents
{
	/// <summary>
	/// Creates, loads and saves the editors of one kind of file.
	/// </summary>
	public interface IEditorManager
	{
		string Id { get; }

		string Name { get; }

		string Icon { get; }

		/// <summary>
		/// Gets the type of the projects whose files this manager opens; null for any project.
		/// </summary>
		Type? ProjectType { get; }

		/// <summary>
		/// Gets the menu entry that creates a new file of this kind; null if there is none.
		/// </summary>
		DocumentCreationMenuEntry? DocumentCreationMenuEntry { get; }

		/// <summary>
		/// Creates the editor and its view for the file; null when the manager does not handle it.
		/// </summary>
		EditorCreationResult? CreateEditor(FileAsset file);

		Task LoadAsync(Editor editor);

		void Save(Editor editor);
	}
}
