using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Routines.Remove;

/// <summary>
/// Represents metadata for a control edge, including the edge itself and its source item.
/// </summary>
internal class ControlEdgeMetaData
{
    /// <summary>
    /// Gets or sets the control edge associated with this instance.
    /// </summary>
    public required ControlEdge Edge { get; set; }

    /// <summary>
    /// Gets or sets the out-going mobile workflow item.
    /// </summary>
    public required MobileWorkflowItem Item { get; set; }
}
