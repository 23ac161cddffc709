namespace solroFen.Studio.Core.Entities.Workflow;

/// <summary>
/// A workflow item read from serialized data, with the item it is to be placed in (null for the
/// workflow itself).
/// </summary>
public class LoadWorkflowItemResult
{
    public WorkflowItem Item { get; set; } = null!;

    public WorkflowItem? Parent { get; set; }
}
