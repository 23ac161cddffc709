using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Presentation
{
	/// <summary>
	/// What the project wizard asked for: name and location of the new solution, the manager of
	/// the project type, and optionally the settings of the information service.
	/// </summary>
	public class ProjectCreationResult
	{
		public string Name { get; set; } = string.Empty;

		public string Location { get; set; } = string.Empty;

		public IProjectManager? ProjectManager { get; set; }

		public SolutionSettings? SolutionSettings { get; set; }
	}
}
