using solroFen.Studio.Core.Contract.Documents;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.WorkflowEditor.Properties;
using System;
using System.Threading.Tasks;

namespace solroFen.Studio.Mobile.WorkflowEditor
{
    /// <summary>
    /// Creates, loads and saves the editors of mobile workflow files (.mwf), for files of mobile
    /// projects only.
    /// </summary>
    public class MobileWorkflowEditorManager : IEditorManager
    {
        private readonly IMobileWorkflowRepository _repository;
        private readonly IApplicationKernel _kernel;

        public MobileWorkflowEditorManager(IMobileWorkflowRepository repository, IApplicationKernel kernel)
        {
            _repository = repository;
            _kernel = kernel;
        }

        public string Id => MobileConstants.Editors.Workflow;

        public string Name => Translations.WorkflowEditor;

        public string Icon => "WorkflowFileIcon";

        public Type? ProjectType => typeof(MobileProject);

        /// <summary>
        /// The Add menu of mobile projects and their folders creates a new workflow file.
        /// </summary>
        public DocumentCreationMenuEntry? DocumentCreationMenuEntry { get; } = new(MobileConstants.Commands.AddNewWorkflow, Translations.CreateWorkflowFileAccessText);

        /// <summary>
        /// Null when the file does not belong to a mobile project, so another manager opens it.
        /// </summary>
        public EditorCreationResult? CreateEditor(FileAsset file)
        {
            if (file.Project is not MobileProject)
            {
                return null;
            }

            var editor = new Core.Entities.Workflow.WorkflowEditor(file);
            var viewModel = _kernel.Resolve<MobileWorkflowEditorViewModel>(editor, this);
            viewModel.Initialize();

            return new EditorCreationResult(new MobileWorkflowEditorView(viewModel), editor);
        }

        /// <summary>
        /// A file that cannot be read leaves the editor without a workflow.
        /// </summary>
        public async Task LoadAsync(Editor editor)
        {
            if (editor is not Core.Entities.Workflow.WorkflowEditor workflowEditor)
            {
                return;
            }

            var workflow = await _repository.LoadWorkflowAsync(workflowEditor.File);
            if (workflow is null)
            {
                return;
            }

            workflowEditor.Workflow = workflow;
        }

        /// <summary>
        /// The modified flag is cleared only after the file was written, so a failed save keeps the
        /// editor marked as modified.
        /// </summary>
        public void Save(Editor editor)
        {
            if (editor is not Core.Entities.Workflow.WorkflowEditor { Workflow: { } workflow } workflowEditor)
            {
                return;
            }

            _repository.SaveWorkflow(workflow, workflowEditor.File);
            workflowEditor.IsModified = false;
        }
    }
}
