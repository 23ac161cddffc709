using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Repositories
{
	/// <summary>
	/// Allows to manage project assets in workspaces.
	/// </summary>
	public interface IProjectRepository
	{
		/// <summary>
		/// Loads a project using the specified ID and parent solution. 
		/// </summary>
		/// <param name="projectId">The ID of the project.</param>
		/// <param name="solution">The parent solution of the project.</param>
		/// <returns>The project object, or null if the project was not found.</returns>
		Project LoadProject(string projectId, Solution solution);
		
		/// <summary>
		/// Renames a project using the specified new name.
		/// </summary>
		/// <param name="project">The project to be renamed.</param>
		/// <param name="newName">The new name.</param>
		/// <returns>A value indicating whether the project was successfully renamed.</returns>
		bool RenameProject(Project project, string newName);
	}
}
