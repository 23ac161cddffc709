using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// Represents the abstract base class for all elements of a <see cref="MobileView"/>.
/// </summary>
public abstract class MobileWorkflowItem : WorkflowItem
{
    public MobileWorkflowItem(Core.Entities.Workflow.Workflow workflow) : base(workflow)
    {
    }

    /// <summary>
    /// Returns the Mobile Project of this object.
    /// </summary>
    public MobileProject MobileProject => (MobileProject) Project;

    /// <summary>
    /// Returns the root <see cref="MobileWorkflowItem"/> of this object.
    /// </summary>
    public MobileRootWorkflowItem MobileRoot => Root as MobileRootWorkflowItem;

    /// <summary>
    /// Return a collection of all inputs of the <see cref="MobileRoot"/> that belong to this <see cref="MobileWorkflowItem"/>'s field.
    /// </summary>
    public IEnumerable<Input> Inputs => MobileRoot?.Inputs.Where(i => i.WorkflowItem == this) ?? Array.Empty<Input>();

    /// <summary>
    /// Return a collection of all outputs of the <see cref="MobileRoot"/> that belong to this <see cref="MobileWorkflowItem"/>'s field.
    /// </summary>
    public IEnumerable<Output> Outputs => MobileRoot?.Outputs.Where(o => o.WorkflowItem == this) ?? Array.Empty<Output>();

    /// <summary>
    /// Returns the <see cref="ControlEdge"/>-type edges of this object that point to this object.
    /// </summary>
    public IEnumerable<ControlEdge> IncomingControlEdges =>
        Workflow.Items.OfType<ControlEdge>().Where(e => e.EndItem == this);

    /// <summary>
    /// Returns the <see cref="ControlEdge"/>-type edge that starts with this object.
    /// </summary>
    public ControlEdge OutgoingControlEdge =>
        Workflow.Items.OfType<ControlEdge>().FirstOrDefault(e => e.StartItem == this);

    /// <summary>
    /// Returns the element at the end of this object's <see cref="ControlEdge" />.
    /// </summary>
    public MobileWorkflowItem OutgoingControlItem => OutgoingControlEdge?.EndItem;
}
