/*
 * Message about an updated workflow edge, with a flag for whether its start changed and the
 * workflow item passed in as the old one.
 */
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Core.Contract.Internal.Messages;

public class EdgeUpdatedMessage(IEdge edge, bool isStart, WorkflowItem oldItem)
{
    public IEdge Edge { get; } = edge;

    public bool StartChanged { get; } = isStart;

    public WorkflowItem OldItem { get; } = oldItem;
}
