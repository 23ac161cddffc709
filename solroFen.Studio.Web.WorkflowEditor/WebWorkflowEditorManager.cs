/*
 * Connects workflow files of web projects to the workflow editor. It creates the editor entity and
 * its view model, loads the workflow through the repository, and saves it back. After a successful
 * load it starts loading preview entities for the file's solution without awaiting that work.
 */
using solroFen.Studio.Core.Contract.Documents;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Internal.Classes;
using solroFen.Studio.Core.Contract.Issues;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.WorkflowEditor;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.WorkflowEditor.Properties;

namespace solroFen.Studio.Web.WorkflowEditor;

public class WebWorkflowEditorManager(
    IWebWorkflowRepository repository,
    IPreviewEntityProvider provider,
    IValidator validator,
    IApplicationKernel kernel
) : WorkflowEditorManager(validator)
{
    public override string Id => "solroFen.Studio.Web.WorkflowEditor";
    public override string FileCreationCommandId => "Pit.Studio.Web.CreateWorkflowFile";

    public override DocumentCreationMenuEntry DocumentCreationMenuEntry =>
        new(FileCreationCommandId, Translations.CreateWorkflowFileAccessText);

    public override Type ProjectType => typeof(WebProject);

    public override EditorCreationResult? CreateEditor(FileAsset file)
    {
        // Files outside a WebProject get null, so no editor is created for them.
        if (file.Project is not WebProject webProject)
        {
            return null;
        }

        var editor = new Core.Entities.Workflow.WorkflowEditor(file);
        // Resolved with the editor entity, this manager and the web project, then initialized
        // before it is wrapped in the editor control.
        var viewModel = kernel.Resolve<WebWorkflowEditorViewModel>(editor, this, webProject);
        viewModel.Initialize();

        return new EditorCreationResult(new WorkflowEditor(viewModel), editor);
    }

    protected override async Task LoadInternalAsync(Core.Entities.Workflow.WorkflowEditor editor)
    {
        var workflow = await repository.LoadWorkflowAsync(editor.File);
        // A null result leaves editor.Workflow unchanged and skips the preview load.
        if (workflow is null)
        {
            return;
        }

        editor.Workflow = workflow;

        // Not awaited: the load finishes before the previews are ready, and an exception in the
        // preview load does not reach this method.
        provider.LoadPreviewAsync(editor.File.Solution).FireAndForget();
    }

    protected override void SaveInternal(Core.Entities.Workflow.WorkflowEditor editor)
    {
        // With no workflow there is nothing to write, and IsModified keeps its current value.
        if (editor.Workflow is null)
        {
            return;
        }

        repository.SaveWorkflow(editor.Workflow, editor.File);
        // The flag is cleared only after SaveWorkflow returns; if that call throws, the editor
        // stays marked as modified.
        editor.IsModified = false;
    }
}
