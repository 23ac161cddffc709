using solroFen.Studio.Core.Contract.Selection;

namespace solroFen.Studio.Core.WorkflowEditor;

/// <summary>
/// Renames workflow items through the item manager and deletes the editor's selection.
/// </summary>
internal class WorkflowInspector : Inspector
{
    private readonly WorkflowEditorViewModel _editor;

    public WorkflowInspector(WorkflowEditorViewModel editor)
    {
        _editor = editor;
    }

    public override bool CanRename => true;

    public override void Rename(IInspectable element, string newName)
    {
        if (element is IWorkflowItemViewModel item)
        {
            _editor.ItemManager.Rename(item.Model, newName);
            return;
        }

        base.Rename(element, newName);
    }

    protected override bool CanDelete(IEnumerable<IInspectable> inspectables)
    {
        return _editor.CanDelete();
    }

    /// <summary>
    /// Deletes what is selected in the editor, not the inspectables passed in.
    /// </summary>
    protected override void Delete(IEnumerable<IInspectable> inspectables)
    {
        _editor.Delete();
    }
}
