/*
 * Creates a new web project in a solution and seeds it with a workflow holding one list view and a
 * menu whose single item points at that view. The workflow is created and filled first, because
 * the menu item's endpoint is built from the workflow file's name. The project is saved last,
 * after its main menu file is set.
 */
using System.Threading.Tasks;

using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Routines
{
    public class CreateProjectRoutine : IProjectCreator
    {
        #region Fields

        private readonly IProjectRepository _projectRepository;

        private readonly IWebWorkflowRepository _workflowRepository;

        private readonly IMenuRepository _menuRepository;

        #endregion

        #region Constructors and Destructors

        public CreateProjectRoutine(IProjectRepository projectRepository, IWebWorkflowRepository workflowRepository, IMenuRepository menuRepository)
        {
            _projectRepository = projectRepository;
            _workflowRepository = workflowRepository;
            _menuRepository = menuRepository;
        }

        #endregion

        #region Public Methods and Operators

        public async Task<WebProject> CreateProjectAsync(string name, Solution solution)
        {
            var project = _projectRepository.CreateProject(name, solution);
            solution.Projects.Add(project);

            var workflowFile = _workflowRepository.CreateWorkflowFile("Main", project.Root);
            await BuildWorkflowAsync(workflowFile);

            var mainMenuFile = _menuRepository.CreateMenuFile("Menu", project.Root);
            await BuildMenuAsync(mainMenuFile, workflowFile);

            // This is set before SaveProject, so the project is saved with its main menu.
            project.MainMenuFile = mainMenuFile;

            _projectRepository.SaveProject(project);

            return project;
        }

        #endregion

        #region Methods

        private async Task BuildWorkflowAsync(FileAsset workflowFile)
        {
            var workflow = await _workflowRepository.LoadWorkflowAsync(workflowFile);
            // If the repository cannot load the new workflow, the file is left as created, no view
            // is added and no error is raised.
            if (workflow != null)
            {
                var listView = new List(workflow) { Name = "ListView" };
                workflow.Items.Add(listView);

                _workflowRepository.SaveWorkflow(workflow, workflowFile);
            }
        }

        private async Task BuildMenuAsync(FileAsset menuFile, FileAsset workflowFile)
        {
            var menu = await _menuRepository.LoadMenuAsync(menuFile);
            if (menu != null)
            {
                var menuItem = new MenuItem(menu) { Name = "MenuItem" };
                // WorkflowName is the workflow file's name without extension. ViewName must stay
                // equal to the "ListView" name given in BuildWorkflowAsync for the endpoint to
                // match that view.
                menuItem.Action.Endpoint = new Endpoint { WorkflowName = workflowFile.NameWithoutExtension, ViewName = "ListView" };
                menu.Items.Add(menuItem);

                _menuRepository.SaveMenu(menu, menuFile);
            }
        }

        #endregion
    }
}
