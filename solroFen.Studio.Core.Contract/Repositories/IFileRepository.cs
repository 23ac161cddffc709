using solroFen.Studio.Core.Entities.SolutionItems;
using System;
using System.Threading.Tasks;

namespace solroFen.Studio.Core.Contract.Repositories
{
	/// <summary>
	/// Allows to manage file assets in workspaces.
	/// </summary>
	public interface IFileRepository
	{
		/// <summary>
		/// Creates a file in the specified parent location with the desired name and extension.
		/// </summary>
		/// <param name="parent">The parent asset.</param>
		/// <param name="desiredName">The desired name for the file (name given by the user through UI).</param>
		/// <param name="extension">The extension for the created file.</param>
		/// <returns>A <see cref="FileAsset"/> object representing the created file, or null if the creation failed.</returns>
		FileAsset CreateFile(FolderAsset parent, string desiredName, string extension);

		/// <summary>
		/// Gets the extension of a file.
		/// </summary>
		/// <param name="file">The file to get the extension of.</param>
		/// <returns>The extension of the file.</returns>
		string GetFileExtension(FileAsset file);

		/// <summary>
		/// Asynchronously loads a file of the specified type, as specified in parameter T
		/// </summary>
		/// <param name="file">The file to load (as a <see cref="FileAsset"/>).</param>
		/// <returns>A task that represents the asynchronous operation. The task result is the file load result as type T (the type parameter of the method).</returns>
		/// <typeparam name="T">The type of the result.</typeparam>
		Task<T> LoadFileAsync<T>(FileAsset file);

		/// <summary>
		/// Renames a file using the specified new name.
		/// </summary>
		/// <param name="file">The file to be renamed.</param>
		/// <param name="newName">The new name.</param>
		/// <returns>A value indicating whether the file was successfully renamed.</returns>
		bool RenameFile(FileAsset file, string newName);

		/// <summary>
		/// Serializes a value into a file.
		/// </summary>
		/// <typeparam name="T">Type of the value to be serialized.</typeparam>
		/// <param name="value">The value to serialize.</param>
		/// <param name="asset">The asset file to serialize the value into.</param>
		void SaveFile<T>(T value, FileAsset asset);

		/// <summary>
		/// Deletes a file
		/// </summary>
		/// <param name="file">The file to be deleted.</param>
		void DeleteFile(FileAsset file);
	}
}
