using solroFen.Studio.Core.Contract.Services;

namespace solroFen.Studio.Core.Contract.Issues.Import
{
	/// <summary>
	/// What to import: the project in the source location, imported by the project manager as a
	/// new solution of the given name in the project location.
	/// </summary>
	public class ImportProjectRequest(IProjectManager projectManager, string projectName, string projectLocation, string sourceLocation, ServiceMetaData serviceMetaData)
	{
		public IProjectManager ProjectManager { get; } = projectManager;

		public string ProjectName { get; } = projectName;

		public string ProjectLocation { get; } = projectLocation;

		public string SourceLocation { get; } = sourceLocation;

		public ServiceMetaData ServiceMetaData { get; } = serviceMetaData;
	}
}
