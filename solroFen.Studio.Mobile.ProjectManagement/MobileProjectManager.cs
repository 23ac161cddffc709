using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.ProjectManagement;

/// <summary>
/// The mobile project type (.pmproj): creates projects through the mobile project creator, loads and
/// saves them through the mobile project repository and hands export and import to the services
/// that the export and import components register. Mobile projects have no older format to
/// upgrade.
/// </summary>
public class MobileProjectManager : IProjectManager
{
    private readonly IApplicationKernel _kernel;
    private readonly IProjectCreator _projectCreator;
    private readonly IProjectRepository _projectRepository;
    private readonly IMobileWorkflowRepository _workflowRepository;

    public MobileProjectManager(IApplicationKernel kernel, IProjectCreator projectCreator,
        IProjectRepository projectRepository, IMobileWorkflowRepository workflowRepository)
    {
        _kernel = kernel;
        _projectCreator = projectCreator;
        _projectRepository = projectRepository;
        _workflowRepository = workflowRepository;
    }

    public string FileExtension => MobileConstants.ProjectFileExtension;

    /// <summary>
    /// A mobile project asks for nothing beyond the name, location and service settings of the
    /// common wizard pages, so it adds no pages of its own.
    /// </summary>
    public object[] CreateProjectWizardPages() => [];

    /// <summary>
    /// The wizard fills in name, location and service settings; there are no pages to read here.
    /// </summary>
    public ProjectCreationResult PrepareCreationResult(object[] pages) => new() { ProjectManager = this };

    public async Task<Project> CreateProjectAsync(ProjectCreationResult result, Solution solution)
    {
        return (await _projectCreator.CreateProjectAsync(result, solution))!;
    }

    /// <summary>
    /// Null when the file cannot be read; the solution then lists the project as faulty.
    /// </summary>
    public Project LoadProject(string id, Solution solution)
    {
        return _projectRepository.LoadProject(id, solution)!;
    }

    public void SaveProject(Project project)
    {
        _projectRepository.SaveProject(project as MobileProject);
    }

    /// <summary>
    /// The exporter is resolved when an export runs, from the export component's registration.
    /// </summary>
    public Task<IEnumerable<ExportIssue>> ExportProjectAsync(Project project)
    {
        return _kernel.Resolve<IProjectExporter>().ExportProjectAsync((MobileProject)project);
    }

    /// <summary>
    /// The importer is resolved when an import runs, from the import component's registration.
    /// </summary>
    public Task<ImportProjectResult> ImportProjectAsync(ImportProjectRequest request, CancellationToken token, IProgress<double> progress = null!)
    {
        return _kernel.Resolve<IProjectImporter>().ImportProjectAsync(request, token, progress);
    }

    /// <summary>
    /// The project's tree (folders, files, class extensions and their attributes), then every
    /// workflow file's workflow with all its items. A workflow open in an editor is taken from the
    /// editor, so unsaved edits are validated; the others are loaded from their files.
    /// </summary>
    public async Task<IEnumerable<Entity>> GetAllProjectEntitiesAsync(Project project)
    {
        var entities = new List<Entity>(project.AllItems);

        var workflowFiles = project.AllItems.OfType<FileAsset>()
            .Where(f => f.Id.EndsWith(MobileConstants.WorkflowFileExtension, StringComparison.OrdinalIgnoreCase));
        foreach (var file in workflowFiles)
        {
            var workflow = project.Workspace.Editors.OfType<WorkflowEditor>().FirstOrDefault(e => e.File == file)?.Workflow
                ?? await _workflowRepository.LoadWorkflowAsync(file);
            if (workflow is null)
            {
                continue;
            }

            entities.Add(workflow);
            entities.AddRange(workflow.AllItems);
        }

        return entities;
    }

    /// <summary>
    /// Every stored mobile format is still read by the workflow parsers, so no project needs an
    /// upgrade.
    /// </summary>
    public bool NeedsUpgrade(Project project) => false;

    /// <summary>
    /// Never asked for, since no mobile project needs an upgrade; nothing to migrate.
    /// </summary>
    public void MigrateProject(FaultyProject project)
    {
    }
}
