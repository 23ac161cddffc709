using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;

namespace solroFen.Studio.Mobile.ProjectManagement;

/// <summary>
/// Contributes the mobile project type: its manager and presenter as services, and the pair to the
/// project registry.
/// </summary>
public class ProjectManagementComponent : IComponent, IServiceContributor, IProjectContributor
{
    private const string ProjectId = "Pit.Studio.Mobile.Project";

    public string Name => typeof(ProjectManagementComponent).Namespace ?? string.Empty;

    public void RegisterServices(IServiceRegistry registry)
    {
        registry.RegisterService<MobileProjectManager>();
        registry.RegisterService<MobileProjectPresenter>();
    }

    public void RegisterProjects(IProjectRegistry registry)
    {
        registry.RegisterProject<MobileProjectManager, MobileProjectPresenter>(ProjectId);
    }

    public void UnregisterProjects(IProjectRegistry registry)
    {
        registry.UnregisterProject(ProjectId);
    }
}
