/*
 * Creates a Gantt view at a position in a workflow, and deletes it again.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Contract.Managers;

public interface IGanttViewManager
{
    GanttView CreateGanttView(Workflow workflow, Point position);

    void DeleteGanttView(GanttView ganttView);
}
