/*
 * Declares only creating a scheduler view at a point on a workflow canvas and deleting it again.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

public interface ISchedulerViewManager
{
    // Creation and deletion
    SchedulerView CreateSchedulerView(Workflow workflow, Point position);
    void DeleteSchedulerView(SchedulerView schedulerView);
}
