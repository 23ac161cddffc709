using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Repositories
{
	/// <summary>
	/// Allows to query and create solutions in the specified location.
	/// </summary>
	public interface ISolutionRepository
	{
		/// <summary>
		/// Creates a solution in the specified directory.
		/// </summary>
		/// <param name="name">The solution name.</param>
		/// <param name="location">The solution location (path where it will be created).</param>
		/// <returns>A <see cref="Solution"/> object representing the solution, or null if the creation failed.</returns>
		Solution CreateSolution(string name, string location);

		/// <summary>
		/// Determines whethery a solution can be loaded. The solution can't be loaded when the entries are
		/// null or empty raising errors.
		/// </summary>
		/// <param name="solutionId">The id of the solution to load.</param>
		/// <returns>A value indicating whether the solution can be loaded.</returns>
		bool CanLoadSolution(string solutionId);

		/// <summary>
		/// Loads a solution from the specified location.
		/// </summary>
		/// <param name="solutionId">The solution id.</param>
		/// <returns>The <see cref="Solution"/> object. Returns null if the operation failed.</returns>
		Solution LoadSolution(string solutionId);

		/// <summary>
		/// Persists the solution entities to a file.
		/// </summary>
		/// <param name="solution">The solution to be saved.</param>
		/// <returns>A value indicating whether the save was successful.</returns>
		bool SaveSolution(Solution solution);
		
		/// <summary>
		/// Renames a solution using the specified new name.
		/// </summary>
		/// <param name="solution">The solution to be renamed.</param>
		/// <param name="newName">The new name.</param>
		/// <returns>A value indicating whether the solution was successfully renamed.</returns>
		bool RenameSolution(Solution solution, string newName);
	}
}
