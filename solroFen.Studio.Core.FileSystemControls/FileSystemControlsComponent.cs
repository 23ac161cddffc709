using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Contract.Presentation;

namespace solroFen.Studio.Core.FileSystemControls;

/// <summary>
/// A component that registers services and commands of the <c>FileSystemControls</c>.
/// </summary>
public class FileSystemControlsComponent
    : IComponent, ICommandContributor, IMenuContributor, IServiceContributor
{
    /// <summary>
    /// Both stay null until Initialize is called; commands invoked before then must cope with that.
    /// </summary>
    private IProjectCreator _projectCreator;
    private IImporter _importer;

    /// <summary>
    /// Gets the <see cref="FileSystemControlsComponent"/> name.
    /// </summary>
    public string Name => typeof(FileSystemControlsComponent).Namespace ?? string.Empty;

    /// <summary>
    /// Called after instances were resolved and initializes this component.
    /// </summary>
    /// <param name="projectCreator">Gets the project creator instance.</param>
    /// <param name="importer">Gets the importer instance.</param>
    public void Initialize(IProjectCreator projectCreator, IImporter importer)
    {
        this._projectCreator = projectCreator;
        this._importer = importer;
    }

    /// <summary>
    /// Registers all commands used by this component.
    /// </summary>
    /// <param name="registry">Registry to register public commands.</param>
    public void RegisterCommands(ICommandRegistry registry)
    {
        // The command ids are linked to the menu entries below, which refer to them by the same
        // strings.
        registry.RegisterCommand(
            "Pit.Studio.CreateProject",
            new Command(this.CreateProject),
            "Ctrl+Shift+N");

        registry.RegisterCommand(
            "Pit.Studio.ImportProject",
            new Command(this.ImportProject),
            "Ctrl+Shift+I");
    }

    /// <summary>
    /// Unregisters all commands used by this component.
    /// </summary>
    /// <param name="registry">Registry to register public commands.</param>
    public void UnregisterCommands(ICommandRegistry registry)
    {
        registry.UnregisterCommand("Pit.Studio.CreateProject");
        registry.UnregisterCommand("Pit.Studio.ImportProject");
    }

    /// <summary>
    /// Registers all menus used by this component.
    /// </summary>
    /// <param name="registry">Registry to register public menus.</param>
    public void RegisterMenus(IMenuRegistry registry)
    {
        // Placed under the File New menu and linked to the create command by its id.
        registry.RegisterMenu(
            "Pit.Studio.File.New.Project",
            Properties.Translations.ProjectContinueAccessText,
            "Pit.Studio.CreateProject",
            "Pit.Studio.File.New",
            "NewProjectIcon");

        // The last argument, 100, is an ordering value passed to the registry for this entry.
        registry.RegisterMenu(
            "Pit.Studio.File.New.ProjectFromImport",
            Properties.Translations.ProjectFromImportContinueAccessText,
            "Pit.Studio.ImportProject",
            "Pit.Studio.File.New",
            "ImportIcon",
            null,
            100);
    }

    /// <summary>
    /// Unregisters all menus used by this component.
    /// </summary>
    /// <param name="registry">Registry to unregister public menus.</param>
    public void UnregisterMenus(IMenuRegistry registry)
    {
        registry.UnregisterMenu("Pit.Studio.File.New.Project");
        registry.UnregisterMenu("Pit.Studio.File.New.ProjectFromImport");
    }

    /// <summary>
    /// The conditional call makes this a no-op when Initialize has not run yet; the returned task
    /// is not awaited.
    /// </summary>
    private void CreateProject() => this._projectCreator?.CreateProjectAndOpenSolutionAsync()
        .FireAndForget();

    /// <summary>
    /// Unlike CreateProject, this uses the importer without a null check, so it needs Initialize to
    /// have run.
    /// </summary>
    private void ImportProject() => this._importer.ImportProjectAsync()
        .FireAndForget();

    /// <summary>
    /// Registers all services used by this component.
    /// </summary>
    /// <param name="registry">Registry to register public services.</param>
    public void RegisterServices(IServiceRegistry registry)
    {
        registry.RegisterService<IFileSystemDialogPresenter, FileSystemDialogPresenter>();
        // Registered as transient so each request for the add-project wizard gets a new instance
        // with its own pages.
        registry.RegisterTransient<AddNewProjectWizardViewModel>();
    }
}
