/*
 * Creates and deletes scheduler views in a workflow. Both jobs go through the shared workflow item
 * creator and remover. A new view is placed as a root item at the given position, with "Scheduler"
 * passed as its base name.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Routines.Managers;

internal class SchedulerViewManager : ISchedulerViewManager
{
    private readonly IWorkflowItemCreator _creator;
    private readonly IWorkflowItemRemover _remover;

    public SchedulerViewManager(IWorkflowItemCreator creator, IWorkflowItemRemover remover)
    {
        _creator = creator;
        _remover = remover;
    }

    public SchedulerView CreateSchedulerView(Workflow workflow, Point position)
    {
        return _creator.CreateRootItem<SchedulerView>(workflow, position, "Scheduler");
    }

    public void DeleteSchedulerView(SchedulerView schedulerView)
    {
        // All deletion work is delegated to the shared remover.
        _remover.Remove(schedulerView);
    }
}
