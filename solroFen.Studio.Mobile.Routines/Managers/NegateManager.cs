/*
 * Creates Negate items at root level in a workflow and deletes them, passing each request to the
 * injected creator or remover.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Routines.Managers;

public class NegateManager : INegateManager
{
	private readonly IWorkflowItemCreator _creator;
	private readonly IMobileWorkflowItemRemover _remover;

	public NegateManager(IWorkflowItemCreator creator, IMobileWorkflowItemRemover remover)
	{
		_creator = creator;
		_remover = remover;
	}

	public Negate CreateNegate(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// "Negate" is the base name passed to the creator; no undo step or log entry is added
		// here.
		var item = _creator.CreateRootItem<Negate>(workflow, position, "Negate");

		return item;
	}

	public void DeleteNegate(Negate negate)
	{
		_remover.Remove(negate);
	}
}
