/*
 * Builds and deletes switch-on-value actions in a workflow, and hands case creation, reordering
 * and deletion to the case manager. A new action is made as a root item through the creator and
 * then given one default case. Deletion goes through the mobile remover. The class holds no state
 * of its own beyond its three injected services.
 */
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Routines.Managers;

internal class SwitchOnValueActionManager : ISwitchOnValueActionManager
{
    private readonly IWorkflowItemCreator _creator;
    private readonly IMobileWorkflowItemRemover _remover;
    private readonly ICaseManager _caseManager;

    public SwitchOnValueActionManager(IWorkflowItemCreator creator, IMobileWorkflowItemRemover remover,
        ICaseManager caseManager)
    {
        _creator = creator;
        _remover = remover;
        _caseManager = caseManager;
    }

    public SwitchOnValueAction CreateSwitchOnValueAction(Workflow workflow, Point position)
    {
        var switchAction = _creator.CreateRootItem<SwitchOnValueAction>(workflow, position, "ValueSwitch");
        
        // The action starts with one case, flagged as default with the value "default", before any
        // other case can be added.
        var defaultCase = new Case(switchAction) { Value = "default", IsDefault = true };
        switchAction.Cases.Add(defaultCase);
        
        return switchAction;
    }
    
    public void DeleteSwitchOnValueAction(SwitchOnValueAction switchOnValueAction)
    {
        _remover.Remove(switchOnValueAction);
    }

    public Case CreateCase(SwitchOnValueAction switchAction)
    {
        return _caseManager.CreateCase(switchAction);
    }

    /// <summary>
    /// Both indexes are passed on unchanged, and this method checks neither of them.
    /// </summary>
    public void MoveCase(SwitchOnValueAction switchAction, int oldIndex, int newIndex)
    {
        _caseManager.MoveCase(switchAction, oldIndex, newIndex);
    }

    public void DeleteCase(Case switchCase)
    {
        _caseManager.DeleteCase(switchCase);
    }
}
