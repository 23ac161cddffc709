/*
 * Lets callers ask a view to scroll an item into view.
 */
namespace solroFen.Studio.Core.WorkflowEditor;

public interface IPresenter
{
    void ScrollIntoView(IWorkflowItemViewModel item);
}
