using solroFen.Studio.Core.WorkflowEditor;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems;

/// <summary>
/// Marks the item view models of the web workflow editor.
/// </summary>
public interface IWebWorkflowItemViewModel : IWorkflowItemViewModel
{
}
