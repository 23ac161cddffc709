using System.Windows.Controls;

namespace solroFen.Studio.Core.WorkflowEditor;

/// <summary>
/// Base of the visuals of workflow items; their DataContext is the item's
/// <see cref="IWorkflowItemViewModel"/>. The editor measures items by the Width and Height of
/// these controls.
/// </summary>
public abstract class WorkflowItemControl : ContentControl
{
}
