/*
 * Snapshot of one removed item: its container and index, the positions of its ports in the root
 * lists, the edge endpoints that pointed at it or its AllItems, and the type names used in log
 * lines.
 */
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Routines.Remove;
internal class WorkflowItemMetaData
{
    public required WorkflowItem Item { get; set; }
    public required string TypeName { get; set; }
    public required int Index { get; set; }
    /// <summary>
    /// This may be the workflow itself when the item's own parent is not an IHaveChildren.
    /// </summary>
    public required IHaveChildren Parent { get; set; }
    public required string ParentTypeName { get; set; }
    /// <summary>
    /// Null when the item's root is not a MobileRootWorkflowItem, in which case Inputs and Outputs
    /// are empty.
    /// </summary>
    public required MobileRootWorkflowItem? Root { get; set; }
    public required InputMetaData[] Inputs { get; set; }
    public required OutputMetaData[] Outputs { get; set; }
    public required ControlEdgeMetaData[] BeginningControlEdges { get; set; }
    public required ControlEdgeMetaData[] EndingControlEdges { get; set; }
    public required BeginningDataEdgeMetaData[] BeginningDataEdges { get; set; }
    public required EndingDataEdgeMetaData[] EndingDataEdges { get; set; }
}
