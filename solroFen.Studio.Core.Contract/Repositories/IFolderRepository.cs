using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Repositories
{
	/// <summary>
	/// Allows to manage folder assets in workspaces.
	/// </summary>
	public interface IFolderRepository
	{
		/// <summary>
		/// Creates a folder in the specified parent location with the desired name.
		/// </summary>
		/// <param name="parent">The parent asset.</param>
		/// <param name="desiredName">The desired name for the folder (name given by the user through UI).</param>
		/// <returns>A <see cref="FolderAsset"/> object representing the created folder, or null if the creation failed.</returns>
		FolderAsset CreateFolder(FolderAsset parent, string desiredName);
		
		/// <summary>
		/// Renames a folder using the specified new name.
		/// </summary>
		/// <param name="folder">The folder to be renamed.</param>
		/// <param name="newName">The new name.</param>
		/// <returns>A value indicating whether the folder was successfully renamed.</returns>
		bool RenameFolder(FolderAsset folder, string newName);
		
		/// <summary>
		/// Deletes a folder
		/// </summary>
		/// <param name="folder">The folder to be deleted.</param>
		void DeleteFolder(FolderAsset folder);
	}
}
