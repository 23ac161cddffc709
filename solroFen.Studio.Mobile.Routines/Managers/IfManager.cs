/*
 * Creates and deletes If workflow items. A new If is made by the shared creator at the given
 * position and starts with two cases, valued "true" and "false", both flagged as default. Deletion
 * goes through the remover.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Contract.Managers;

namespace solroFen.Studio.Mobile.Routines.Managers;

internal class IfManager : IIfManager
{
    private readonly IMobileWorkflowItemRemover _remover;
    private readonly IWorkflowItemCreator _creator;

    public IfManager(IWorkflowItemCreator creator, IMobileWorkflowItemRemover remover)
    {
        _creator = creator;
        _remover = remover;
    }

    public If CreateIf(Core.Entities.Workflow.Workflow workflow, Point position)
    {
        var @if = _creator.CreateRootItem<If>(workflow, position, "If");
        var trueCase = new Case(@if) { Value = "true", IsDefault = true };
        @if.Cases.Add(trueCase);
        var falseCase = new Case(@if) { Value = "false", IsDefault = true };
        @if.Cases.Add(falseCase);
        return @if;
    }

    public void DeleteIf(If @if)
    {
        _remover.Remove(@if);
    }
}
