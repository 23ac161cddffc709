/*
 * Records, for one mobile workflow item, its type name, index, parent and root, and metadata
 * arrays for its inputs, outputs and the control and data edges that begin or end at it.
 */
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Routines.Remove;

internal class MobileWorkflowItemMetaData
{
    /// <summary>
    /// Because every property is `required`, each object initializer must set all twelve, or the
    /// code does not compile.
    /// </summary>
    public required MobileWorkflowItem Item { get; set; }
    public required string TypeName { get; set; }
    public required int Index { get; set; }
    public required IHaveChildren Parent { get; set; }
    public required string ParentTypeName { get; set; }
    public required MobileRootWorkflowItem Root { get; set; }
    
    public required InputMetaData[] Inputs { get; set; }
    public required OutputMetaData[] Outputs { get; set; }
    public required ControlEdgeMetaData[] BeginningControlEdges { get; set; }
    public required ControlEdgeMetaData[] EndingControlEdges { get; set; }
    public required BeginningDataEdgeMetaData[] BeginningDataEdges { get; set; }
    public required EndingDataEdgeMetaData[] EndingDataEdges { get; set; }
}
