/*
 * Runs a full mobile project export into a "project" folder under the project's export directory,
 * then validates the JSON files written there. The contract, workflow.json, resources, settings
 * and versions are produced in that fixed order by the injected exporters, each writing into the
 * same root directory. Workflows come from the project's .mwf file assets and are merged into one
 * workflow document. Validation issues are returned in place of the success log, and files already
 * written stay on disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Export.Resources;

namespace solroFen.Studio.Mobile.Export;

internal class ExportProjectRoutine : IProjectExporter
{
    private readonly IExportFileWriter _fileWriter;
    private readonly IMobileWorkflowRepository _workflowRepository;
    private readonly Contract.ContractExporter _contractExporter;
    private readonly WorkflowExporter _workflowExporter;
    private readonly ResourcesExporter _resourcesExporter;
    private readonly SettingsExporter _settingsExporter;
    private readonly VersionsExporter _versionsExporter;
    private readonly IJsonFilesValidator _jsonFileChecker;
    private readonly ILogger _logger;
    private readonly IFileSystem _fileSystem;

    /// <summary>
    /// Both are overwritten at the start of each export call and pass the directories between steps
    /// within that call only.
    /// </summary>
    private string _exportDirectory = string.Empty;
    private string _rootDirectory = string.Empty;

    public ExportProjectRoutine(
        IExportFileWriter fileWriter,
        IMobileWorkflowRepository workflowRepository,
        Contract.ContractExporter contractExporter,
        WorkflowExporter workflowExporter,
        ResourcesExporter resourcesExporter,
        SettingsExporter settingsExporter,
        VersionsExporter versionsExporter,
        IFileSystem fileSystem,
        ILogger logger,
        IJsonFilesValidator jsonFileChecker)
    {
        _fileSystem = fileSystem;
        _logger = logger;
        _fileWriter = fileWriter;
        _workflowRepository = workflowRepository;
        _contractExporter = contractExporter;
        _workflowExporter = workflowExporter;
        _resourcesExporter = resourcesExporter;
        _settingsExporter = settingsExporter;
        _versionsExporter = versionsExporter;
        _jsonFileChecker = jsonFileChecker;
    }

    public async Task<IEnumerable<ExportIssue>> ExportProjectAsync(MobileProject project)
    {
        _exportDirectory = _fileSystem.GetAbsoluteExportDirectory(project);
        _rootDirectory = Path.Combine(_exportDirectory, "project");
        _contractExporter.Export(_rootDirectory, project);

        var workflows = await LoadWorkflowsAsync(project);
        var jsonWorkflow = await _workflowExporter.ExportAsync(project, workflows);
        _fileWriter.WriteJson(_rootDirectory, "workflow.json", jsonWorkflow);

        _resourcesExporter.Export(_rootDirectory, project);
        _settingsExporter.Export(_rootDirectory, project);
        // Runs after the other files are written. This step increments version counters and saves
        // the solution, which happens even if the validation below then reports issues.
        _versionsExporter.Export(_rootDirectory, project);

        var jsonFileIssues = _jsonFileChecker.ValidateJsonFilesInDirectory(project, _rootDirectory);
        if (jsonFileIssues.Any())
        {
            return jsonFileIssues;
        }

        _logger.Log($"Exported project '{project}' to '{_exportDirectory}'.");

        return Array.Empty<ExportIssue>();
    }

    private async Task<Core.Entities.Workflow.Workflow[]> LoadWorkflowsAsync(MobileProject project)
    {
        var workflows = new List<Core.Entities.Workflow.Workflow>();

        // Selects file assets whose Id ends in .mwf, ignoring case, and loads them one after
        // another.
        foreach (var asset in project.AllItems.OfType<Core.Entities.SolutionItems.FileAsset>().Where(f => f.Id.EndsWith(".mwf", StringComparison.OrdinalIgnoreCase)))
        {
            var workflow = await _workflowRepository.LoadWorkflowAsync(asset);
            // Assets for which the repository returns no workflow are skipped without a log entry.
            if (workflow is not null)
            {
                workflows.Add(workflow);
            }
        }

        return workflows.ToArray();
    }
}
