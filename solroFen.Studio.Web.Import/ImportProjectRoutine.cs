/*
 * Imports a web configuration folder into a newly created solution and web project.
 * ImportProjectAsync first reads file-map.json, which gives the locations of the other sources. It
 * then loads languages, config and settings, creates the project, and copies images and HTML
 * pages. When a config was parsed, it runs the class, cockpit, workflow, menu and landing-page
 * importers in that order. Issues from each stage are gathered into one list that is returned with
 * the project. A missing source folder or file map stops the import with an error, and any
 * exception becomes a single error result.
 */
using Newtonsoft.Json;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Internal.Classes;
using solroFen.Studio.Core.Contract.Internal.Repositories;
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.Localization;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Import.Cockpit;
using solroFen.Studio.Web.Import.Languages;
using solroFen.Studio.Web.Import.Resources;
using solroFen.Studio.Web.Import.Results;
using solroFen.Studio.Web.Json;
using IProjectRepository = solroFen.Studio.Web.Contract.IProjectRepository;

namespace solroFen.Studio.Web.Import;

/// <summary>
/// Most services are only handed on to the per-stage importers. The routine itself uses the file
/// system, the solution, project and user-options repositories, the asset loader and the logger.
/// </summary>
public class ImportProjectRoutine
    (ILogger logger,
        IExternalClassManager classManager,
        INameGenerator nameGenerator,
        INamingScopeManager namingScopeManager,
        IFileSystem fileSystem,
        IProjectRepository projectRepository,
        IAssetLoader assetLoader,
        ISolutionRepository solutionRepository,
        IWebWorkflowRepository workflowRepository,
        ICockpitRepository cockpitRepository,
        IMenuRepository menuRepository,
        IUserOptionsRepository userOptionsRepository,
        IModeConverter modeConverter) : IProjectImporter
{
    /// <summary>
    /// The token and progress reach only the class import. Otherwise cancellation is checked once,
    /// after every stage has run, so a canceled import still performs the file copies but skips
    /// SaveSolution.
    /// </summary>
    public async Task<ImportProjectResult> ImportProjectAsync(ImportProjectRequest request, CancellationToken token, IProgress<double>? progress = null)
    {
        
        try
        {
            // Checked before the solution is created, so an invalid source yields only this error.
            if (!Directory.Exists(request.SourceLocation))
            {
                return new ImportProjectResult(new ImportError(Translations.ConfigFolderDoesNotExist));
            }

            var solution = solutionRepository.CreateSolution(request.ProjectName, request.ProjectLocation);
            var issues = new List<ImportIssue>();

            var fileMapResult = await ImportFileMapAsync(request.SourceLocation);
            var fileMap = fileMapResult.FileMap;
            issues.AddRange(fileMapResult.Issues);
            // Without a file map no other source can be located, so the import ends with the
            // file-map errors.
            if (fileMap == null)
            {
                return new ImportProjectResult(issues);
            }

            var languageImporter = new LanguageImporter();
            var languagesResult = await languageImporter.ImportLanguagesAsync(request.SourceLocation, fileMap, solution);
            var languages = languagesResult.Languages;
            issues.AddRange(languagesResult.Issues);

            var configResult = await ImportConfigAsync(request.SourceLocation, fileMap);
            var config = configResult.Config;
            issues.AddRange(configResult.Issues);
            
            var settingsResult = await ImportSettingsAsync(request.SourceLocation, fileMap);
            var settings = settingsResult.Settings;
            issues.AddRange(settingsResult.Issues);

            // Stops only when the language import reported an issue and no config was loaded.
            // Either a config or an issue-free language import lets the project be created.
            if (languagesResult.Issues.Length > 0 && config == null)
            {
                issues.Add(new ImportError(Translations.NothingToImport));
                return new ImportProjectResult(issues);
            }
            
            var project = CreateProject(request, solution);
            languages.ToList().ForEach(project.Solution.Languages.Add);
            
            var imageImporter = new ImageImporter(fileSystem);
            // Image and HTML copies target the folder of the project file, so they must come after
            // CreateProject.
            issues.AddRange(imageImporter.ImportImages(request.SourceLocation, fileMap, project));
            
            var htmlFileImporter = new HtmlFileImporter(fileSystem);
            issues.AddRange(htmlFileImporter.ImportHtmlFiles(request.SourceLocation, fileMap, project));
            
            assetLoader.AssignAssets(project.Root);

            // Settings are imported only together with a config, which SettingsImporter takes in
            // its constructor. Settings without a config are dropped without an issue.
            if (settings != null && config != null)
            {
                var settingsImporter = new SettingsImporter(config);
                project.Settings = settingsImporter.ImportSettings(settings, project);
            }

            if (config != null)
            {
                // Only the class import is awaited and given the token and progress. The cockpit,
                // workflow and menu importers are then called without await on the same project.
                var classImporter = new ClassImporter(classManager, config);
                issues.AddRange(await classImporter.ImportClassesAsync(config, project.Solution, token, progress));
                
                var cockpitImporter = new CockpitImporter(nameGenerator, cockpitRepository, modeConverter, config);
                issues.AddRange(cockpitImporter.ImportCockpits(project));
                
                var workflowImporter = new WorkflowImporter(nameGenerator, namingScopeManager, workflowRepository, modeConverter, config);
                issues.AddRange(workflowImporter.ImportWorkflows(project));
            
                var menuImporter = new MenuImporter(menuRepository, modeConverter, config);
                issues.AddRange(menuImporter.ImportMenu(config.Menus, project));
            
                var landingPageImporter = new LandingPageImporter(config.LandingPages, nameGenerator, projectRepository);
                // Its outcome is not added to the issue list.
                landingPageImporter.ImportLandingPages(project);
            }
            
            // A cancel returns only this error and drops the issues gathered so far. User options
            // were already saved by CreateProject.
            if (token.IsCancellationRequested)
            {
                return new ImportProjectResult(new ImportError(Translations.UserCanceled));
            }
            
            solutionRepository.SaveSolution(project.Solution);
            logger.Log($"Successfully imported project '{project.Name}'.");
            return new ImportProjectResult(project, issues.ToArray());
        }
        catch (Exception e)
        {
            return new ImportProjectResult(new ImportError(e.ToString()));
        }
    }
    
    /// <summary>
    /// The file map must be named file-map.json and sit directly in the source folder. Unlike
    /// config and settings, its absence or a parse failure is an error, not a warning.
    /// </summary>
    private async Task<ImportFileMapResult> ImportFileMapAsync(string sourceLocation)
    {
        var fileMapFileName = "file-map.json";
        var fileMapPath = Path.Combine(sourceLocation, fileMapFileName);
        if (!File.Exists(fileMapPath))
        {
            return new ImportFileMapResult([new ImportError(string.Format(Translations.FileMapDoesNotExist, fileMapPath))]);
        }
        
        var repository = new ImportRepository();
        var fileMap = await repository.LoadFileMapAsync(fileMapPath);
        if (fileMap == null)
        {
            return new ImportFileMapResult([new ImportError(Translations.CouldNotParseFileMap)]);
        }

        return new ImportFileMapResult(fileMap);
    }

    /// <summary>
    /// Each failure returns a warning with no Config, which makes the caller skip every
    /// config-driven stage.
    /// </summary>
    private async Task<ImportConfigResult> ImportConfigAsync(string sourceLocation, FileMap fileMap)
    {
        Config? config = null;
        var repository = new ImportRepository();
        
        if (fileMap.Config == null)
        {
            return new ImportConfigResult([new ImportWarning(Translations.MissingConfig)]);
        }
            
        var configFile = Path.Combine(sourceLocation, fileMap.Config);
        if (!File.Exists(configFile))
        {
            return new ImportConfigResult([new ImportWarning(string.Format(Translations.ConfigFileDoesNotExist, configFile))]);
        }
        
        config = await repository.LoadConfigAsync(configFile);
        if (config == null)
        {
            return new ImportConfigResult([new ImportWarning(Translations.CouldNotParseConfig)]);
        }
        
        return new ImportConfigResult(config);

    }
    
    /// <summary>
    /// A JsonException while reading is reported the same way as a null result; other exceptions
    /// reach the outer catch in ImportProjectAsync.
    /// </summary>
    private async Task<ImportSettingsResult> ImportSettingsAsync(string sourceLocation, FileMap fileMap)
    {
        Json.Settings.Settings? settings = null;
        var repository = new ImportRepository();
        if (fileMap.Settings == null)
        {
            return new ImportSettingsResult([new ImportWarning(Translations.MissingSettings)]);
        }
            
        var settingsFile = Path.Combine(sourceLocation, fileMap.Settings);
        if (!File.Exists(settingsFile))
        {
            return new ImportSettingsResult([new ImportWarning(string.Format(Translations.SettingsFileDoesNotExist, settingsFile))]);
        }

        try
        {
            settings = await repository.LoadSettingsAsync(settingsFile);
            if (settings == null)
            {
                return new ImportSettingsResult([new ImportWarning(Translations.CouldNotParseSettings)]);
            }
        }
        catch (JsonException)
        {
            return new ImportSettingsResult([new ImportWarning(Translations.CouldNotParseSettings)]);
        }

        return new ImportSettingsResult(settings);
    }
    
    /// <summary>
    /// Creates the project with a fixed target version and adds it to the solution. It then saves
    /// user options that list the project's solution-relative path as an expanded item.
    /// </summary>
    private WebProject CreateProject(ImportProjectRequest request, Solution solution)
    {
        var project = projectRepository.CreateProject(request.ProjectName, solution);
        project.TargetVersion = "2024_v2.0.2";
        solution.Projects.Add(project);
        
        var userOptions = new UserOptions
        {
            SolutionItems =
            [
                new SolutionItemMetaData
                {
                    Id = fileSystem.GetPathRelativeToSolution(project),
                    IsExpanded = true
                }
            ]
        };
        
        userOptionsRepository.SaveUserOptions(solution, userOptions);
        
        // Service URL, username and password are written into the solution settings only when the
        // request carries service metadata; otherwise they are left untouched here.
        if (request.ServiceMetaData != null)
        {
            solution.Settings.WebServiceUrl = request.ServiceMetaData.ServiceUrl;
            solution.Settings.Username = request.ServiceMetaData.Username;
            solution.Settings.Password = request.ServiceMetaData.Password;
        }
        
        return project;
    }
}
