/*
 * Creates a Greater workflow item as a root item at a given position in a workflow, and deletes
 * it. Both requests are passed to injected creator and remover services, with no state of its own.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Routines.Managers;

public class GreaterManager : IGreaterManager
{
	private readonly IWorkflowItemCreator _creator;
	private readonly IMobileWorkflowItemRemover _remover;

	public GreaterManager(
		IWorkflowItemCreator creator,
		IMobileWorkflowItemRemover remover)
	{
		_creator = creator;
		_remover = remover;
	}

	public Greater CreateGreater(Workflow workflow, Point position)
	{
		return _creator.CreateRootItem<Greater>(workflow, position, "Greater");
	}

	public void DeleteGreater(Greater greater)
	{
		_remover.Remove(greater);
	}
}
