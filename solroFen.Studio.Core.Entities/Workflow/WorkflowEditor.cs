using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Properties;
using solroFen.Studio.Core.Entities.SolutionItems;
using System.ComponentModel;

namespace solroFen.Studio.Core.Entities.Workflow;

/// <summary>
/// Binds one Workflow to a file editor and keeps IsModified in step with the workflow's undo
/// history.
/// </summary>
public class WorkflowEditor : Editor
{
    private Workflow? _workflow;
    private ValidationIssue[] _issues = [];

    public WorkflowEditor(FileAsset file) : base(file)
    {
        Name = Translations.WorkflowEditor;
    }

    public override string Icon => "WorkflowFileIcon";

    public Workflow? Workflow
    {
        get => _workflow;
        set
        {
            var oldWorkflow = _workflow;
            // Runs only when a different workflow is assigned; the same instance again changes
            // nothing.
            if (SetProperty(ref _workflow, value))
            {
                if (oldWorkflow is not null)
                {
                    // Only clears the observer if this editor still owns it, so a workflow moved
                    // to another editor stays wired there.
                    if (oldWorkflow.ChangeObserver == this)
                        oldWorkflow.ChangeObserver = null;
                    oldWorkflow.UndoManager.PropertyChanged -= UndoManager_PropertyChanged;
                }
                if (_workflow is not null)
                {
                    _workflow.ChangeObserver = this;
                    _workflow.UndoManager.PropertyChanged += UndoManager_PropertyChanged;
                }
                // A newly attached workflow counts as unmodified, which also marks its undo state
                // as original through OnIsModifiedChanged.
                IsModified = false;
            }
        }
    }

    /// <summary>
    /// Makes sure that the IsModified flag is reset when undo/redo was used
    /// in a way, so that the original state is reached.
    /// </summary>
    private void UndoManager_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Reacts only to the current workflow's manager and only to IsOriginal changes.
        if (_workflow is not null
            && sender == _workflow.UndoManager
            && e.PropertyName == nameof(_workflow.UndoManager.IsOriginal))
        {
            // Undoing back to the saved state clears IsModified; leaving it sets IsModified again.
            IsModified = !_workflow.UndoManager.IsOriginal;
        }
    }

    public ValidationIssue[] Issues
    {
        get { return _issues; }
        set { SetProperty(ref _issues, value); }
    }

    /// <summary>
    /// This method is called when the modified flag changes.
    /// When the flag is reset (e.g. after saving), the current document
    /// state will be the new original state.
    /// </summary>
    protected override void OnIsModifiedChanged()
    {
        base.OnIsModifiedChanged();

        // Clearing the flag, for example after saving, makes the current undo position the new
        // saved state.
        if (!IsModified)
            Workflow?.UndoManager.MarkStateAsOriginal();
    }
}
