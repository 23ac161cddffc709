/*
 * Pairs a workflow item with a Point position; both must be set at initialization.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Core.WorkflowRoutines;

internal class MoveMetaData
{
    public required Point Position { get; set; }
    public required WorkflowItem Item { get; set; }
}
