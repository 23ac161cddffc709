using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;

namespace solroFen.Studio.Web.ProjectManagement
{
	/// <summary>
	/// Contributes the web project type: its manager and presenter as services, and the pair to the
	/// project registry.
	/// </summary>
	public class ProjectManagementComponent : IComponent, IServiceContributor, IProjectContributor
	{
		private const string ProjectId = "Pit.Studio.Web.Project";

		public string Name => typeof(ProjectManagementComponent).Namespace ?? string.Empty;

		public void RegisterServices(IServiceRegistry registry)
		{
			registry.RegisterService<WebProjectManager>();
			registry.RegisterService<WebProjectPresenter>();
		}

		public void RegisterProjects(IProjectRegistry registry)
		{
			registry.RegisterProject<WebProjectManager, WebProjectPresenter>(ProjectId);
		}

		public void UnregisterProjects(IProjectRegistry registry)
		{
			registry.UnregisterProject(ProjectId);
		}
	}
}
