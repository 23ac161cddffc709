using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Core.Contract.Messages
{
	/// <summary>
	/// Sent when workflow items have been removed from their workflow.
	/// </summary>
	public class WorkflowItemsRemovedMessage(params WorkflowItem[] items)
	{
		public WorkflowItem[] Items { get; } = items;
	}
}
