/*
 * Imports a mobile project described by a request. It first checks that the source folder exists,
 * then creates a solution and a project through the repositories. Next, the asset loader attaches
 * assets to the project root, and the solution is saved unless cancellation was requested. Every
 * outcome comes back as an ImportProjectResult holding either the project or an ImportError.
 */
namespace solroFen.Studio.Mobile.Import
{
    using solroFen.Studio.Core.Contract.FileSystem;
    using solroFen.Studio.Core.Contract.Issues.Import;
    using solroFen.Studio.Core.Contract.Repositories;
    using solroFen.Studio.Core.Contract.Services;
    using solroFen.Studio.Mobile.Contract;
    using IProjectRepository = solroFen.Studio.Mobile.Contract.IProjectRepository;
    using Properties;
    using System;
    using System.IO;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Service, that is used to import a mobile project
    /// </summary>
    /// <seealso cref="solroFen.Studio.Mobile.Contract.IProjectImporter" />
    internal class ImportProjectRoutine : IProjectImporter
    {
        /// <summary>
        /// Creates the solution in CreateProject and later persists it in ImportProjectAsync.
        /// </summary>
        private readonly ISolutionRepository _solutionRepository;
        private readonly IProjectRepository _projectRepository;
        private readonly IAssetLoader _assetLoader;
        private readonly ILogger _logger;

        /// <summary>
        /// Initializes a new instance of the <see cref="ImportProjectRoutine"/> class.
        /// </summary>
        public ImportProjectRoutine(
            ISolutionRepository solutionRepository,
            IProjectRepository projectRepository,
            IAssetLoader assetLoader,
            ILogger logger)
        {
            _solutionRepository = solutionRepository;
            _projectRepository = projectRepository;
            _assetLoader = assetLoader;
            _logger = logger;
        }

        /// <inheritdoc />
        public async Task<ImportProjectResult> ImportProjectAsync(ImportProjectRequest request, CancellationToken token, IProgress<double>? progress)
        {
            // Yields first so the caller gets a pending Task back before the synchronous directory
            // and repository work runs.
            await Task.Yield();
            _logger.Log($"Starting import of project '{request.ProjectName}'.");
            // A missing source folder ends the import with a translated error before any solution
            // or project is created.
            if (!Directory.Exists(request.SourceLocation))
            {
                _logger.Log("Aborting import due to missing config folder.");
                return new ImportProjectResult(new ImportError(Translations.MissingProjectFolder));
            }

            var project = CreateProject(request);
            // Assets are attached to the project's root only after both the solution and the
            // project exist.
            _assetLoader.AssignAssets(project.Root);

            // Cancellation is checked only here, after creation and asset loading, so a cancel
            // request prevents SaveSolution but not the work done before it.
            if (token.IsCancellationRequested)
            {
                _logger.Log("Aborting import because of user request.");
                return new ImportProjectResult(new ImportError(Translations.UserCanceled));
            }

            _solutionRepository.SaveSolution(project.Solution);
            _logger.Log($"Successfully imported project '{project.Name}'.");
            return new ImportProjectResult(project);
        }

        private Mobile.Entities.MobileProject CreateProject(ImportProjectRequest request)
        {
            var solution = _solutionRepository.CreateSolution(request.ProjectName, request.ProjectLocation);
            // Without service metadata, the solution settings keep whatever values CreateSolution
            // gave them.
            if (request.ServiceMetaData is not null)
            {
                solution.Settings.WebServiceUrl = request.ServiceMetaData.ServiceUrl;
                solution.Settings.Username = request.ServiceMetaData.Username;
                solution.Settings.Password = request.ServiceMetaData.Password;
            }

            var project = _projectRepository.CreateProject(request.ProjectName, solution);
            // The project is added to the solution's project list here, and the caller later saves
            // project.Solution.
            solution.Projects.Add(project);
            return project;
        }
    }
}
