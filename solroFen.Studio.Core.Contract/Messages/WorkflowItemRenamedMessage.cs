using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Core.Contract.Messages
{
	/// <summary>
	/// Sent when a workflow item has been renamed.
	/// </summary>
	public class WorkflowItemRenamedMessage(WorkflowItem item, string oldName)
	{
		public WorkflowItem Item { get; } = item;

		public string OldName { get; } = oldName;
	}
}
