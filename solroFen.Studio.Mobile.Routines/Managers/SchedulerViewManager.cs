/*
 * Creates SchedulerView items as root items of a workflow at a given position and deletes them
 * through the mobile remover, holding no state beyond the two injected services.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Routines.Managers;

internal class SchedulerViewManager : ISchedulerViewManager
{
    private readonly IWorkflowItemCreator _creator;
    private readonly IMobileWorkflowItemRemover _remover;

    public SchedulerViewManager(IWorkflowItemCreator creator,
        IMobileWorkflowItemRemover remover)
    {
        _creator = creator;
        _remover = remover;
    }

    public SchedulerView CreateSchedulerView(Workflow workflow, Point position)
    {
        // The name passed is the literal Scheduler rather than the type name used by the other
        // managers.
        return _creator.CreateRootItem<SchedulerView>(workflow, position, "Scheduler");
    }

    public void DeleteSchedulerView(SchedulerView schedulerView)
    {
        _remover.Remove(schedulerView);
    }
}
