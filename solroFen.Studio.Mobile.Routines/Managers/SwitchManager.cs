/*
 * Creates and deletes Switch items and forwards every case operation to the injected case manager,
 * so this class adds only the default case set up at creation.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Routines.Managers;

internal class SwitchManager : ISwitchManager
{
    private readonly IWorkflowItemCreator _creator;
    private readonly IMobileWorkflowItemRemover _remover;
    private readonly ICaseManager _caseManager;

    public SwitchManager(IWorkflowItemCreator creator,
        IMobileWorkflowItemRemover remover,
        ICaseManager caseManager)
    {
        _creator = creator;
        _remover = remover;
        _caseManager = caseManager;
    }

    public Switch CreateSwitch(Workflow workflow, Point position)
    {
        Switch @switch = _creator.CreateRootItem<Switch>(workflow, position, nameof(Switch));
        // Each switch made here starts with exactly one case, the default, whose Value is the text
        // default and whose IsDefault flag is set; it is added after the root item is created.
        Case defaultCase = new Case(@switch)
        {
            Value = "default",
            IsDefault = true
        };
        @switch.Cases.Add(defaultCase);
        return @switch;
    }

    public void DeleteSwitch(Switch @switch)
    {
        _remover.Remove(@switch);
    }

    public Case CreateCase(Switch @switch)
    {
        return _caseManager.CreateCase(@switch);
    }

    public void SetValue(Case @case, string value)
    {
        _caseManager.SetValue(@case, value);
    }

    /// <summary>
    /// Index handling for moves is left entirely to the case manager.
    /// </summary>
    public void MoveCase(Switch @switch, int oldIndex, int newIndex)
    {
        _caseManager.MoveCase(@switch, oldIndex, newIndex);
    }

    public void DeleteCase(Case @case)
    {
        _caseManager.DeleteCase(@case);
    }
}
