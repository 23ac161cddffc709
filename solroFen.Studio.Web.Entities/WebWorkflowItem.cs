using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Web.Entities;

/// <summary>
/// Base of every item of a web workflow (.swf).
/// </summary>
public abstract class WebWorkflowItem : WorkflowItem
{
    protected WebWorkflowItem(Core.Entities.Workflow.Workflow workflow) : base(workflow)
    {
    }

    /// <summary>
    /// Returns the web project of this item.
    /// </summary>
    public WebProject WebProject => (WebProject)Project;

    /// <summary>
    /// Items at the top of the workflow need a name unique in the workflow (endpoints name them);
    /// nested items only among their siblings.
    /// </summary>
    public override NamingScope NamingScope => Parent is null ? NamingScope.Global : NamingScope.Local;

    /// <summary>
    /// Returns the first edge that starts at this item.
    /// </summary>
    public WebEdge? OutgoingEdge => OutgoingEdges.OfType<WebEdge>().FirstOrDefault();

    /// <summary>
    /// Returns the item at the end of the <see cref="OutgoingEdge"/>.
    /// </summary>
    public WorkflowItem? OutgoingItem => OutgoingEdge?.EndItem;
}
