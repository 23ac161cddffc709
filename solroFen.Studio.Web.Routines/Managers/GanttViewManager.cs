/*
 * Creates and deletes Gantt views in a workflow by handing each call to the shared workflow item
 * creator and remover. The class holds no state of its own beyond these two injected services.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Routines.Managers;

internal class GanttViewManager : IGanttViewManager
{
    private readonly IWorkflowItemCreator _creator;
    private readonly IWorkflowItemRemover _remover;

    public GanttViewManager(IWorkflowItemCreator creator, IWorkflowItemRemover remover)
    {
        _creator = creator;
        _remover = remover;
    }

    public GanttView CreateGanttView(Core.Entities.Workflow.Workflow workflow, Point position)
    {
        // The view is made as a root item of the given workflow at the given position, with the
        // fixed string "GanttChart" as the third argument.
        return _creator.CreateRootItem<GanttView>(workflow, position, "GanttChart");
    }

    public void DeleteGanttView(GanttView ganttView)
    {
        _remover.Remove(ganttView);
    }
}
