using solroFen.Studio.Core.Entities.SolutionItems;
using System.Threading.Tasks;

namespace solroFen.Studio.Core.Contract.Services
{
	/// <summary>
	/// Interface that represents a generic file system.
	/// </summary>
	public interface IFileOpener
	{
		/// <summary>
		/// Executes the shell to open a file.
		/// </summary>
		/// <param name="file">The file to open using the shell.</param>
		/// <returns>A task representing the operation.</returns>
		Task OpenFileAsync(FileAsset file);
	}
}
