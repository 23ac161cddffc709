/*
 * Writes a web project's export into a "config" folder under its export directory and validates
 * the JSON files that result. Before anything is written, workflows are loaded from the project's
 * ".swf" file assets. The loaded workflows feed one shared EndpointExporter, which both the config
 * and settings exporters use. The language, landing-page HTML, file-map and image exporters then
 * write into the same folder. The issues found by the JSON validator are returned, and the success
 * log entry is written only when that list is empty.
 */
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Export.WorkflowItems;
using solroFen.Studio.Web.Routines;

namespace solroFen.Studio.Web.Export;

public class ExportProjectRoutine : IProjectExporter
{
    private readonly IFileSystem _fileSystem;
    private readonly IWebWorkflowRepository _workflowRepository;
    private readonly IExportFileWriter _fileWriter;
    private readonly ILogger _logger;
    private readonly LanguageExporter _languageExporter;
    private readonly HtmlFileExporter _htmlFileExporter;
    private readonly FileMapExporter _fileMapExporter;
    private readonly ImageExporter _imageExporter;
    private readonly IModeConverter _modeConverter;
    private readonly ICockpitRepository _cockpitRepository;
    private readonly IMenuRepository _menuRepository;
    private readonly ColorAttributeConverter _colorAttributeConverter;
    private readonly IJsonFilesValidator _jsonFileChecker;
    /// <summary>
    /// Reassigned at the start of every ExportProjectAsync call, so both directory fields always
    /// describe the most recent export.
    /// </summary>
    private string _exportDirectory = string.Empty;
    private string _rootDirectory = string.Empty;

    public ExportProjectRoutine(IFileSystem fileSystem, ILogger logger, IWebWorkflowRepository workflowRepository,
        IMenuRepository menuRepository, ICockpitRepository cockpitRepository, IModeConverter modeConverter,
        IExportFileWriter fileWriter, ColorAttributeConverter colorAttributeConverter, IJsonFilesValidator jsonFileChecker)
    {
        _fileSystem = fileSystem;
        _workflowRepository = workflowRepository;
        _fileWriter = fileWriter;
        _logger = logger;
        _modeConverter = modeConverter;
        _menuRepository = menuRepository;
        _cockpitRepository = cockpitRepository;
        _languageExporter = new LanguageExporter(fileWriter);
        _htmlFileExporter = new HtmlFileExporter(fileSystem, _logger);
        _fileMapExporter = new FileMapExporter(fileWriter);
        _imageExporter = new ImageExporter(fileSystem, _logger, fileWriter);
        _colorAttributeConverter = colorAttributeConverter;
        _jsonFileChecker = jsonFileChecker;
    }

    public async Task<IEnumerable<ExportIssue>> ExportProjectAsync(WebProject project)
    {
        _exportDirectory = _fileSystem.GetAbsoluteExportDirectory(project);
        // Every exporter below writes beneath this folder, for example "<export
        // dir>/config/languages.json".
        _rootDirectory = Path.Combine(_exportDirectory, "config");

        IEnumerable<Workflow> loadedWorkflows = await LoadWorkflowsAsync(project);
        // Built once per export so that the config and settings exporters resolve endpoints
        // against the same workflow set.
        var endpointExporter = new EndpointExporter(loadedWorkflows.ToArray());
        var configExporter = new ConfigExporter(_menuRepository, _cockpitRepository, endpointExporter,
            _modeConverter, _fileWriter, project.Workspace, _logger, _colorAttributeConverter);
        await configExporter.ExportAsync(project, loadedWorkflows.ToArray(), _rootDirectory);
        var settingsExporter = new SettingsExporter(endpointExporter, _fileWriter);
        settingsExporter.ExportSettings(project.Settings, _rootDirectory);
        _languageExporter.ExportLanguages(project, _rootDirectory);
        _htmlFileExporter.ExportHtmlFiles(project, _rootDirectory);
        _fileMapExporter.ExportFileMap(project, _rootDirectory);
        _imageExporter.CopyImageFiles(project, _rootDirectory);

        // Runs after every writer has finished, so it checks the complete output; on failure the
        // written files stay on disk.
        IEnumerable<ExportIssue> issues = _jsonFileChecker.ValidateJsonFilesInDirectory(project, _rootDirectory);
        if (issues.Any())
        {
            // The issues are handed back unchanged, and the success message below is skipped.
            return issues;
        }

        _logger.Log($"Exported project '{project}' to '{_exportDirectory}'.");
        return Array.Empty<ExportIssue>();
    }

    /// <summary>
    /// Starts one load per file asset before awaiting any of them, so the loads can run
    /// concurrently. Task.WhenAll returns results in the order the tasks were started, which keeps
    /// the workflows in AllItems order. If any load throws, the awaited WhenAll rethrows and the
    /// export stops before anything is written.
    /// </summary>
    private async Task<IEnumerable<Workflow>> LoadWorkflowsAsync(Project project)
    {
        var workflows = new List<Workflow>();
        var tasks = new List<Task<Workflow?>>();

        foreach (FileAsset workflowFile in project.AllItems.OfType<FileAsset>())
        {
            Task<Workflow?> loadTask = LoadWorkflowAsync(workflowFile);
            tasks.Add(loadTask);
        }

        foreach (Workflow? workflow in await Task.WhenAll(tasks))
        {
            // Null marks an asset that is not a workflow file, so it is dropped here.
            if (workflow != null)
            {
                workflows.Add(workflow);
            }
        }

        return workflows;
    }

    private async Task<Workflow?> LoadWorkflowAsync(FileAsset workflowFile)
    {
        // The extension test ignores case, so "Main.SWF" loads like "main.swf"; every other asset
        // yields null.
        if (workflowFile.Name.EndsWith(".swf", StringComparison.OrdinalIgnoreCase))
        {
            return await _workflowRepository.LoadWorkflowAsync(workflowFile);
        }

        return null;
    }
}
