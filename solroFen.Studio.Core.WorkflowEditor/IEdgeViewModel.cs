namespace solroFen.Studio.Core.WorkflowEditor;

/// <summary>
/// Represents the shared behaviour between the <see cref="WorkflowEdgeViewModel"/> and the <see cref="GhostEdgeViewModel"/>.
/// </summary>
public interface IEdgeViewModel
{
    bool IsSelected { get; }

    /// <summary>
    /// The two items an edge joins, from StartItem to EndItem.
    /// </summary>
    IWorkflowItemViewModel StartItem { get; }

    IWorkflowItemViewModel EndItem { get; }
}
