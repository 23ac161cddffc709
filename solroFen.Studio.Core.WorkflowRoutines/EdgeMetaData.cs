/*
 * Pairs an edge with the workflow item attached at one of its ends.
 */
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Core.WorkflowRoutines;

internal class EdgeMetaData
{
    public required IEdge Edge { get; set; }
    public required WorkflowItem Item { get; set; }
}
