/*
 * Output port of a mobile workflow item that finds its links by searching the owning workflow.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// Represents the output port of an action.
/// </summary>
public class Output : Port
{
    public Output(MobileWorkflowItem workflowItem, string name, string description, PortType type = PortType.Any)
        : base(workflowItem, name, description, type)
    {
    }

    /// <summary>
    /// Checks every DataEdge in the workflow and keeps those whose StartPort is this port; it is
    /// recomputed on each enumeration.
    /// </summary>
    public IEnumerable<DataEdge> OutgoingDataEdges =>
        WorkflowItem.Workflow.Items.OfType<DataEdge>().Where(t => t.StartPort == this);

    /// <summary>
    /// Edges whose EndPort is not an Input are dropped. An item linked twice appears twice.
    /// </summary>
    public IEnumerable<MobileWorkflowItem> OutgoingDataItems =>
        OutgoingDataEdges.Select(t => t.EndPort).OfType<Input>().Select(i => i.WorkflowItem);
}
