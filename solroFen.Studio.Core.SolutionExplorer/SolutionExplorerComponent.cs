/*
 * Registers the solution explorer with the studio's registries: its service types, its window, six
 * commands and a View menu entry. Each Unregister method removes the same ids again. The command
 * handlers read services that Initialize stores in nullable fields, and every handler reaches them
 * through null-conditional calls, so a command run before Initialize does nothing. All commands
 * except ShowSolutionExplorer can run only while the workspace has an active solution.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.SolutionExplorer.Resources;

namespace solroFen.Studio.Core.SolutionExplorer
{
    /// <summary>
    /// Wires the solution explorer into the studio: the window Pit.Studio.SolutionExplorer (the id
    /// of SolutionExplorerViewModel.Id), the command and View menu entry that show it, the commands
    /// of its context menus, and the presenter that other parts use to show solution items.
    /// </summary>
    public class SolutionExplorerComponent : IComponent, IServiceContributor, ICommandContributor, IMenuContributor, IWindowContributor
    {
        /// <summary>
        /// These fields stay null until Initialize runs; every handler below tolerates that.
        /// </summary>
        private IWindowPresenter? _windowPresenter;
        private IProjectCreator? _projectCreator;
        private ISolutionItemManager? _solutionItemManager;
        private IExistingItemCreator? _existingItemCreator;
        private IFileSystem? _fileSystem;
        private Workspace? _workspace;

        /// <summary>
        /// Type.Namespace can be null, so the name falls back to an empty string.
        /// </summary>
        public string Name => typeof(SolutionExplorerComponent).Namespace ?? string.Empty;

        /// <summary>
        /// The commands do nothing until this has supplied the services.
        /// </summary>
        public void Initialize(IWindowPresenter windowPresenter, IProjectCreator projectCreator, ISolutionItemManager solutionItemManager,
            IExistingItemCreator existingItemCreator, IFileSystem fileSystem, Workspace workspace)
        {
            _windowPresenter = windowPresenter;
            _projectCreator = projectCreator;
            _solutionItemManager = solutionItemManager;
            _existingItemCreator = existingItemCreator;
            _fileSystem = fileSystem;
            _workspace = workspace;
        }

        public void RegisterServices(IServiceRegistry registry)
        {
            // The window, its view model and Mover are registered with RegisterTransient. The
            // presenter is registered under ISolutionItemPresenter, the interface that other parts
            // resolve.
            registry.RegisterTransient<SolutionExplorer>();
            registry.RegisterTransient<SolutionExplorerViewModel>();
            registry.RegisterTransient<Mover>();
            registry.RegisterService<ISolutionItemPresenter, SolutionItemPresenter>();
        }

        public void RegisterWindows(IWindowRegistry registry)
        {
            // This id must match the id passed to ShowWindow, to UnregisterWindow and in
            // SolutionExplorerViewModel.Id, or showing and removing the window miss it.
            registry.RegisterWindow<SolutionExplorer>("Pit.Studio.SolutionExplorer");
        }

        public void UnregisterWindows(IWindowRegistry registry)
        {
            registry.UnregisterWindow("Pit.Studio.SolutionExplorer");
        }

        public void RegisterCommands(ICommandRegistry registry)
        {
            // The show command has no can-execute check and is bound to Ctrl+Alt+L.
            registry.RegisterCommand("Pit.Studio.ShowSolutionExplorer", new Command(ShowSolutionExplorer), "Ctrl+Alt+L");
            // The context menu of the solution node and the Add menus of projects and folders run
            // these by id.
            registry.RegisterCommand("Pit.Studio.SolutionExplorer.AddNewProject", new Command(AddNewProject, HasActiveSolution));
            registry.RegisterCommand("Pit.Studio.SolutionExplorer.AddExistingProject", new Command(AddExistingProject, HasActiveSolution));
            registry.RegisterCommand("Pit.Studio.SolutionExplorer.OpenInFileSystem", new Command(OpenInFileSystem, HasActiveSolution));
            registry.RegisterCommand("Pit.Studio.SolutionExplorer.AddNewFolder", new Command(AddNewFolder, HasActiveSolution));
            registry.RegisterCommand("Pit.Studio.SolutionExplorer.AddExistingItem", new Command(AddExistingItem, HasActiveSolution));
        }

        /// <summary>
        /// Removes exactly the six ids added in RegisterCommands; a command added there must also
        /// be removed here.
        /// </summary>
        public void UnregisterCommands(ICommandRegistry registry)
        {
            registry.UnregisterCommand("Pit.Studio.ShowSolutionExplorer");
            registry.UnregisterCommand("Pit.Studio.SolutionExplorer.AddNewProject");
            registry.UnregisterCommand("Pit.Studio.SolutionExplorer.AddExistingProject");
            registry.UnregisterCommand("Pit.Studio.SolutionExplorer.OpenInFileSystem");
            registry.UnregisterCommand("Pit.Studio.SolutionExplorer.AddNewFolder");
            registry.UnregisterCommand("Pit.Studio.SolutionExplorer.AddExistingItem");
        }

        public void RegisterMenus(IMenuRegistry registry)
        {
            // Places the entry under Pit.Studio.View and runs the show command.
            registry.RegisterMenu("Pit.Studio.View.SolutionExplorer", Translations.SolutionExplorerAccessText, "Pit.Studio.ShowSolutionExplorer", "Pit.Studio.View", "SolutionIcon");
        }

        public void UnregisterMenus(IMenuRegistry registry)
        {
            registry.UnregisterMenu("Pit.Studio.View.SolutionExplorer");
        }

        /// <summary>
        /// Also false before Initialize, which keeps the solution commands disabled until the
        /// workspace is known.
        /// </summary>
        private bool HasActiveSolution() => _workspace?.ActiveSolution != null;

        private void ShowSolutionExplorer()
        {
            // Before Initialize there is no presenter and nothing is shown.
            _windowPresenter?.ShowWindow("Pit.Studio.SolutionExplorer");
        }

        private void AddNewProject()
        {
            // The pattern reads ActiveSolution once and binds it, so the solution passed on is the
            // one that was checked.
            if (_workspace?.ActiveSolution is { } solution)
            {
                // The returned task is not awaited; the command returns while the project is still
                // being added.
                _projectCreator?.AddNewProjectAsync(solution).FireAndForget();
            }
        }

        private void AddExistingProject()
        {
            if (_workspace?.ActiveSolution is { } solution)
            {
                // Unlike a new project, an existing one is added through a synchronous call.
                _projectCreator?.AddExistingProject(solution);
            }
        }

        /// <summary>
        /// Shows the solution file in the file explorer.
        /// </summary>
        private void OpenInFileSystem()
        {
            if (_workspace?.ActiveSolution is { } solution)
            {
                // The solution is passed as a one-element collection.
                _fileSystem?.Open([solution]);
            }
        }

        /// <summary>
        /// Adds to the folder of the explorer's selection and starts renaming the new folder.
        /// </summary>
        private void AddNewFolder()
        {
            // CreateFolder takes no target; the folder comes from the explorer's selection.
            _solutionItemManager?.CreateFolder();
        }

        private void AddExistingItem()
        {
            // Which items are added and where is left to the existing-item creator.
            _existingItemCreator?.AddExistingItem();
        }
    }
}
