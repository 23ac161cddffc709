/*
 * Creates, updates and deletes find-entity workflow items by passing each request to one of three
 * injected services. The creator places a new root item in a workflow at the given position. The
 * modifier sets the item's Class property by name, and the remover deletes the item. The manager
 * keeps no state beyond these services.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Routines.Managers;

class FindEntityManager : IFindEntityManager
{
	private readonly IWorkflowItemCreator _creator;
	private readonly IWorkflowItemModifier _modifier;
	private readonly IMobileWorkflowItemRemover _remover;

	public FindEntityManager(
		IWorkflowItemCreator creator,
		IWorkflowItemModifier modifier,
		IMobileWorkflowItemRemover remover)
	{
		_creator = creator;
		_modifier = modifier;
		_remover = remover;
	}

	public FindEntity CreateFindEntity(Workflow workflow, Point position)
	{
		return _creator.CreateRootItem<FindEntity>(workflow, position, "FindEntity");
	}

	public void SetClass(FindEntity findEntity, DomainClass @class)
	{
		// The property is named through nameof, so renaming FindEntity.Class keeps this call in
		// step.
		_modifier.SetValue(findEntity, nameof(FindEntity.Class), @class);
	}

	public void DeleteFindEntity(FindEntity findEntity)
	{
		_remover.Remove(findEntity);
	}
}
