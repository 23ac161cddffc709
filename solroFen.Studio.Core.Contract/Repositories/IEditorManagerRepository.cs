using solroFen.Studio.Core.Contract.Documents;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Repositories
{
	/// <summary>
	/// Allows to query the editors registered in the application.
	/// </summary>
	public interface IEditorManagerRepository
	{
		/// <summary>
		/// Gets the <see cref="IEditorManager"/> by ID.
		/// </summary>
		/// <param name="id">The ID of the editor manager.</param>
		/// <returns>The editor manager, or null if it was not found.</returns>
		IEditorManager GetEditorManagerForId(string id);

		/// <summary>
		/// Gets the default editor manager to open or create the specified file.
		/// If there are no editor managers capable of handling the file, returns null.
		/// </summary>
		/// <param name="file">The file to get the editor manager for.</param>
		/// <returns>The editor manager to open the file with.</returns>
		IEditorManager GetDefaultEditorManagerForFile(FileAsset file);

		/// <summary>
		/// Gets all the editor managers registered in the application.
		/// </summary>
		/// <returns>All the editor managers.</returns>
		IEditorManager[] GetAllEditorManagers();
	}
}
