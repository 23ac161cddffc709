/*
 * Creates projects, either through dialogs or from given creation data, and attaches them to
 * solutions. The wizard path feeds a ProjectCreationResult into CreateAndOpenProjectAsync. That
 * method builds a new solution with a default German language and lets the result's project
 * manager create the project. It then saves the user options and the solution, reopens the
 * solution and opens a file named Main if one exists. Adding to an existing solution either runs a
 * project manager's creation or loads a project from a chosen path. Null results mean the user
 * canceled or no project manager was chosen.
 */
using System.Linq;
using System.Threading.Tasks;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Internal.Repositories;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.Localization;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.SolutionRoutines
{
    /// <summary>
    /// Creates new <see cref="Project" />s and managed them.
    /// </summary>
    public class CreateProjectRoutine : IProjectCreator
    {
        private IFileSystemDialogPresenter _dialogPresenter;
        private ISolutionOpener _solutionOpener;
        private IProjectRepository _projectRepository;
        private ISolutionRepository _solutionRepository;
        private IUserOptionsRepository _userOptionsRepository;
        private IFileSystem _fileSystem;
        private IFileOpener _fileOpener;
        private ILogger _logger;

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateProjectRoutine" /> class.
        /// </summary>
        public CreateProjectRoutine(IFileSystemDialogPresenter dialogPresenter, ISolutionOpener solutionOpener,
                                    IProjectRepository projectRepository, ISolutionRepository solutionRepository,
                                    IUserOptionsRepository userOptionsRepository, IFileSystem fileSystem,
                                    IFileOpener fileOpener, ILogger logger)
        {
            this._dialogPresenter = dialogPresenter;
            this._solutionOpener = solutionOpener;
            this._projectRepository = projectRepository;
            this._solutionRepository = solutionRepository;
            this._userOptionsRepository = userOptionsRepository;
            this._fileSystem = fileSystem;
            this._fileOpener = fileOpener;
            this._logger = logger;
        }

        /// <inheritdoc/>
        public async Task<Project?> CreateProjectAndOpenSolutionAsync()
        {
            // A null result from the wizard means it was canceled, and null is passed back.
            ProjectCreationResult? creationData = this._dialogPresenter.ShowCreateProjectWizard();

            if (creationData == null)
                return null;

            return await this.CreateAndOpenProjectAsync(creationData);
        }

        /// <inheritdoc/>
        public async Task<Project?> CreateAndOpenProjectAsync(ProjectCreationResult result)
        {
            // Without a project manager nothing is created, not even the solution.
            if (result.ProjectManager == null)
                return null;

            Solution solution = this.CreateSolution(result);
            Project project = await result.ProjectManager.CreateProjectAsync(result, solution); // Creation of project itself
            // The new project's node is stored as expanded, keyed by the project's path relative
            // to the solution.
            UserOptions userOptions = new()
            {
                SolutionItems = [new() { Id = _fileSystem.GetPathRelativeToSolution(project), IsExpanded = true }]
            };

            // User options and the solution are saved before the reopen below, which receives only
            // the solution's Id.
            this._userOptionsRepository.SaveUserOptions(solution, userOptions);
            this._solutionRepository.SaveSolution(solution);
            this._logger.Log($"Created project '{project.Name}' in new solution '{solution.Name}'.");

            // Open newly created solution
            Solution? openedSolution = await this._solutionOpener.OpenSolutionAsync(solution.Id);
            // The reopened instances replace the created ones when found. If opening returns null
            // or the project Id is not among the reopened projects, the created objects are used
            // instead.
            solution = openedSolution ?? solution;
            project = solution.Projects.FirstOrDefault(p => p.Id == project.Id) ?? project;

            // Main is matched on the name without extension, so a file with any extension
            // qualifies; only the first match is opened, and the open is not awaited.
            FileAsset? main = project.AllItems.OfType<FileAsset>().FirstOrDefault(i => i.NameWithoutExtension == "Main");

            if (main != null)
                this._fileOpener.OpenFileAsync(main).FireAndForget();

            return project;
        }

        /// <inheritdoc/>
        public async Task<Project?> AddNewProjectAsync(Solution solution)
        {
            ProjectCreationResult? creationData = this._dialogPresenter.ShowAddNewProjectWizard(solution);

            // Cancellation and a missing project manager both yield null here.
            if (creationData == null || creationData.ProjectManager == null)
                return null;

            Project project = await creationData.ProjectManager.CreateProjectAsync(creationData, solution);
            this._logger.Log($"Added project '{project.Name}' to solution '{solution.Name}'.");
            return project;
        }

        /// <inheritdoc/>
        public Project? AddExistingProject(Solution solution)
        {
            string? projectPath = this._dialogPresenter.ShowAddExistingProjectDialog(solution);

            // Null means the dialog was canceled; otherwise the chosen path serves as the project
            // Id.
            if (projectPath == null)
                return null;

            return AddExistingProject(projectPath, solution);
        }

        /// <inheritdoc/>
        public Project AddExistingProject(string projectId, Solution solution)
        { 
            // The loaded project is only added to the solution's projects; this method does not
            // save the solution.
            Project project = this._projectRepository.LoadProject(projectId, solution);
            // No UserOptions here. These get loaded by default.
            solution.Projects.Add(project);
            this._logger.Log($"Added project '{project.Name}' to solution '{solution.Name}'.");
            return project;
        }

        /// <summary>
        /// Creates a new solution.
        /// </summary>
        /// <param name="result">The creation data holding the name and the directory of the new solution.</param>
        /// <returns>The newly created solution.</returns>
        private Solution CreateSolution(ProjectCreationResult result)
        {
            string name = result.Name;
            string directory = result.Location;
            Solution solution = this._solutionRepository.CreateSolution(name, directory);

            // The web service URL, username and password are copied only when the result carries
            // solution settings; otherwise the solution keeps the settings the repository created
            // it with.
            if (result.SolutionSettings != null)
            {
                solution.Settings.WebServiceUrl = result.SolutionSettings.WebServiceUrl;
                solution.Settings.Username = result.SolutionSettings.Username;
                solution.Settings.Password = result.SolutionSettings.Password;
            }

            // Every new solution starts with one language, German for Germany, marked as the
            // default.
            var language = new Language(solution)
            {
                LanguageCode = "de",
                RegionCode = "DE",
                LanguageName = "German",
                RegionName = "Germany",
                IsDefault = true
            };

            solution.Languages.Add(language);
            return solution;
        }
    }
}
