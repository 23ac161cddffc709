using System.Threading.Tasks;

namespace solroFen.Studio.Core.Contract.Issues.Import
{
	/// <summary>
	/// Interface for implementing an project importer.
	/// </summary>
	public interface IImporter
	{
		/// <summary>
		/// Imports an entire project.
		/// </summary>
		/// <returns>A <see cref="Task"/> tracking the progress of the operation.</returns>
		Task ImportProjectAsync();
	}
}
