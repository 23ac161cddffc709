namespace solroFen.Studio.Core.WorkflowEditor;

/// <summary>
/// Represents something that can be hit on when hit testing edges.
/// </summary>
public interface IEdgeHitTestTarget
{
    /// <summary>
    /// Highlight flag for targets that are found while hit testing edges.
    /// </summary>
    bool IsHighlighted { get; set; }
}
