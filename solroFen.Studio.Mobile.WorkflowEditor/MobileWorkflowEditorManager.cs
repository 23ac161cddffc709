using solroFen.Studio.Core.Contract.Documents;
using solroFen.Studio.Core.Contract.Issues;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.WorkflowEditor;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.WorkflowEditor.Properties;
using System;
using System.Threading.Tasks;

namespace solroFen.Studio.Mobile.WorkflowEditor
{
    /// <summary>
    /// Creates, loads and saves the editors of mobile workflow files (.mwf), for files of mobile
    /// projects only; the base validates the workflow after loading and saving.
    /// </summary>
    public class MobileWorkflowEditorManager : WorkflowEditorManager
    {
        private readonly IMobileWorkflowRepository _repository;
        private readonly IApplicationKernel _kernel;

        public MobileWorkflowEditorManager(IMobileWorkflowRepository repository, IApplicationKernel kernel, IValidator validator) : base(validator)
        {
            _repository = repository;
            _kernel = kernel;
        }

        public override string Id => MobileConstants.Editors.Workflow;

        public override string FileCreationCommandId => MobileConstants.Commands.AddNewWorkflow;

        public override Type ProjectType => typeof(MobileProject);

        /// <summary>
        /// The Add menu of mobile projects and their folders creates a new workflow file.
        /// </summary>
        public override DocumentCreationMenuEntry DocumentCreationMenuEntry => new(FileCreationCommandId, Translations.CreateWorkflowFileAccessText);

        /// <summary>
        /// Null when the file does not belong to a mobile project, so another manager opens it.
        /// </summary>
        public override EditorCreationResult? CreateEditor(FileAsset file)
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
        protected override async Task LoadInternalAsync(Core.Entities.Workflow.WorkflowEditor editor)
        {
            var workflow = await _repository.LoadWorkflowAsync(editor.File);
            if (workflow is null)
            {
                return;
            }

            editor.Workflow = workflow;
        }

        /// <summary>
        /// The modified flag is cleared only after the file was written, so a failed save keeps the
        /// editor marked as modified.
        /// </summary>
        protected override void SaveInternal(Core.Entities.Workflow.WorkflowEditor editor)
        {
            if (editor.Workflow is null)
            {
                return;
            }

            _repository.SaveWorkflow(editor.Workflow, editor.File);
            editor.IsModified = false;
        }
    }
}
