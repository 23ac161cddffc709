using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.ProjectManagement;

/// <summary>
/// Contributes the mobile project type: its manager and presenter as services, and the pair to the
/// project registry; and the commands of its explorer nodes (add class and attribute extensions,
/// show the project settings), which do nothing until Initialize has supplied the services.
/// </summary>
public class ProjectManagementComponent : IComponent, IServiceContributor, IProjectContributor, ICommandContributor
{
    private const string ProjectId = "Pit.Studio.Mobile.Project";

    /// <summary>
    /// Run by the settings entry of the mobile project node, with the project as parameter.
    /// </summary>
    public const string ShowProjectSettingsCommandId = "Pit.Studio.Mobile.ShowProjectSettings";

    private IDomainManager? _domainManager;
    private StudioContext? _context;
    private MobileProjectPresenter? _presenter;

    public string Name => typeof(ProjectManagementComponent).Namespace ?? string.Empty;

    public void Initialize(IDomainManager domainManager, StudioContext context, MobileProjectPresenter presenter)
    {
        _domainManager = domainManager;
        _context = context;
        _presenter = presenter;
    }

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

    public void RegisterCommands(ICommandRegistry registry)
    {
        // The "Domain Extensions" node passes no parameter: the project is the one selected in the
        // solution explorer.
        registry.RegisterCommand(MobileConstants.Commands.CreateClassExtension, new Command(CreateClassExtensions, () => _context?.SolutionExplorer.SelectedProject is MobileProject));
        registry.RegisterCommand(MobileConstants.Commands.CreateAttributeExtension, new Command<MobileClass>(c => _domainManager?.CreateAttributeExtensions(c), c => c != null));
        registry.RegisterCommand(ShowProjectSettingsCommandId, new Command<MobileProject>(p => _presenter?.ShowProjectSettingsWindow(p!), p => p != null));
    }

    public void UnregisterCommands(ICommandRegistry registry)
    {
        registry.UnregisterCommand(MobileConstants.Commands.CreateClassExtension);
        registry.UnregisterCommand(MobileConstants.Commands.CreateAttributeExtension);
        registry.UnregisterCommand(ShowProjectSettingsCommandId);
    }

    private void CreateClassExtensions()
    {
        if (_context?.SolutionExplorer.SelectedProject is MobileProject project)
        {
            _domainManager?.CreateClassExtensions(project);
        }
    }
}
