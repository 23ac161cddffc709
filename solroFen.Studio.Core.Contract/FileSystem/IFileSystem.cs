using solroFen.Studio.Core.Entities.SolutionItems;
using System.Collections.Generic;

namespace solroFen.Studio.Core.Contract.FileSystem
{
	/// <summary>
	/// Maps solution items to paths on disk and opens them in the file system.
	/// </summary>
	public interface IFileSystem
	{
		string GetAbsolutePath(SolutionItem item);

		string GetAbsoluteProjectDirectoryPath(Project project);

		string GetPathRelativeToSolution(SolutionItem item);

		/// <summary>
		/// Returns the path unchanged when it is relative already or lies outside the project.
		/// </summary>
		string GetPathRelativeToProject(string absolutePath, Project project);

		/// <summary>
		/// Gets the export directory of the project; a relative one is taken from the project
		/// directory, an empty one means "export".
		/// </summary>
		string GetAbsoluteExportDirectory(Project project);

		string GetFileExtension(string path);

		bool IsChildOf(string path, string basePath);

		void CopyDirectory(string source, string destination, bool recursive = true, bool overwriteFiles = true);

		/// <summary>
		/// Shows the items in the file explorer.
		/// </summary>
		void Open(IEnumerable<SolutionItem> items);

		/// <summary>
		/// Shows a file or folder in the file explorer; false when the path does not exist.
		/// </summary>
		bool Open(string fullPath);
	}
}
