/*
 * Logs a message tied to either a whole workflow or one workflow item.
 */
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Core.Contract.Workflow
{
	public interface IWorkflowLogger
	{
		void Log(Entities.Workflow.Workflow workflow, string message);
		void Log(WorkflowItem item, string message);
	}
}
