/*
 * Defines removal of workflow items, either one at a time or as a sequence.
 */
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.Contract;

public interface IMobileWorkflowItemRemover
{
    void Remove(WorkflowItem item);

    void RemoveRange(IEnumerable<WorkflowItem> items);
}
