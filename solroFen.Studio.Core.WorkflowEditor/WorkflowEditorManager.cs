using solroFen.Studio.Core.Contract.Documents;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Issues;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.WorkflowEditor.Properties;

namespace solroFen.Studio.Core.WorkflowEditor;

/// <summary>
/// Base of the managers of the workflow editors: the derived manager creates the editor and
/// reads and writes the workflow; after loading and after saving, the workflow is validated and
/// the issues are given to the editor, which shows them on its items.
/// </summary>
public abstract class WorkflowEditorManager(IValidator validator) : IEditorManager
{
    public abstract string Id { get; }

    public virtual string Name => Translations.WorkflowEditor;

    public virtual string Icon => "WorkflowFileIcon";

    /// <summary>
    /// The command that creates a new file of the editor's kind.
    /// </summary>
    public abstract string FileCreationCommandId { get; }

    public abstract Type? ProjectType { get; }

    public abstract DocumentCreationMenuEntry? DocumentCreationMenuEntry { get; }

    public abstract EditorCreationResult? CreateEditor(FileAsset file);

    public async Task LoadAsync(Editor editor)
    {
        if (editor is not Entities.Workflow.WorkflowEditor workflowEditor)
        {
            return;
        }

        await LoadInternalAsync(workflowEditor);
        await ValidateAsync(workflowEditor);
    }

    public void Save(Editor editor)
    {
        if (editor is not Entities.Workflow.WorkflowEditor workflowEditor)
        {
            return;
        }

        SaveInternal(workflowEditor);
        ValidateAsync(workflowEditor).FireAndForget();
    }

    protected abstract Task LoadInternalAsync(Entities.Workflow.WorkflowEditor editor);

    protected abstract void SaveInternal(Entities.Workflow.WorkflowEditor editor);

    private async Task ValidateAsync(Entities.Workflow.WorkflowEditor editor)
    {
        if (editor.Workflow is not { } workflow)
        {
            return;
        }

        editor.Issues = await validator.ValidateAsync(workflow.AllItems.Prepend<Entity>(workflow));
    }
}
