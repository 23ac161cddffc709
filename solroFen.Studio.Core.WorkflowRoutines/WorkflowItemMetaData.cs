/*
 * Snapshot of a workflow item before removal: its parent, its index in that parent's list and the
 * edges attached at either end. The remover uses it to put the item back and reconnect those
 * edges.
 */
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Core.WorkflowRoutines
{
    internal class WorkflowItemMetaData
    {
        public required WorkflowItem Item { get; set; }
        public required string TypeName { get; set; }
        public required int Index { get; set; }
        public required object? Parent { get; set; }
        public required string ParentTypeName { get; set; }
        public required EdgeMetaData[] BeginningEdges { get; set; }
        public required EdgeMetaData[] EndingEdges { get; set; }
    }
}
