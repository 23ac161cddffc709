namespace solroFen.Studio.Core.Entities.Workflow;

/// <summary>
/// Marks the items of a workflow diagram.
/// </summary>
public interface IWorkflowItem
{
}
