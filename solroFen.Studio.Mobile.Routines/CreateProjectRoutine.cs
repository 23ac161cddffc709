/*
 * Creates a mobile project and registers it in the solution. It then seeds a "Main" workflow with
 * a "Start" tile group, points the project's start route at that group and saves the project.
 */
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Entities;
using System.Threading.Tasks;

namespace solroFen.Studio.Mobile.Routines;

public class CreateProjectRoutine : IProjectCreator
{
    private readonly IProjectRepository _projectRepository;
    private readonly IMobileWorkflowRepository _workflowRepository;

    public CreateProjectRoutine(IProjectRepository projectRepository, IMobileWorkflowRepository workflowRepository)
    {
        _projectRepository = projectRepository;
        _workflowRepository = workflowRepository;
    }

    public async Task<MobileProject> CreateProjectAsync(ProjectCreationResult result, Solution solution)
    {
        // Yielding first makes everything below run after the caller has received the task.
        await Task.Yield();

        // Create the project
        var project = _projectRepository.CreateProject(result.Name, solution);
        solution.Projects.Add(project);

        // Create the initial workflow
        var workflowFile = _workflowRepository.CreateWorkflowFile("Main", project.Root);
        // The workflow is read back from the new file. If that returns null, no start element is
        // added or saved, but the start route below is still set.
        var workflow = await _workflowRepository.LoadWorkflowAsync(workflowFile);
        if (workflow != null)
        {
            InitializeStartElement(workflow);
            _workflowRepository.SaveWorkflow(workflow, workflowFile);
        }

        // Initialize the project
        project.StartRoute = new Endpoint { WorkflowName = "Main", ItemName = "Start", PointsToView = true };
        _projectRepository.SaveProject(project);
        return project;
    }

    private void InitializeStartElement(Core.Entities.Workflow.Workflow workflow)
    {
        // Each element is given its parent in its constructor and is also added explicitly to the
        // parent's collection.
        var tileGroup = new TileGroup(workflow)
        {
            Name = "Start",
            Title = "Start"
        };
        workflow.Items.Add(tileGroup);

        var tile = new Tile(tileGroup)
        {
            Name = "Tile"
        };
        tileGroup.Tiles.Add(tile);
    }
}
