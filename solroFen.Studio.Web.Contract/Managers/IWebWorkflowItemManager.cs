/*
 * Places items in a workflow: there is one creation method per kind of item, covering edges,
 * routes, actions, context menus, lists, forms, tab bars, wizards, notes, and Kanban, Gantt,
 * matrix, timeline, scheduler and recurrence views. Each takes the workflow and a position and
 * returns the new item. AddItem instead places an existing item under a parent item.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Entities.Interfaces;

namespace solroFen.Studio.Web.Contract.Managers;

public interface IWebWorkflowItemManager
{
    void AddItem(WorkflowItem item, WorkflowItem parent, Point position);

    WebEdge CreateEdge(Workflow workflow, Point position);

    Route CreateRoute(Workflow workflow, Point position);

    ActionView CreateAction(Workflow workflow, Point position);

    ContextMenu CreateContextMenu(Workflow workflow, Point position);

    /// <summary>
    /// Named CreateListView here, but returns the same List type that the list manager creates with
    /// CreateList.
    /// </summary>
    List CreateListView(Workflow workflow, Point position);

    Form CreateForm(Workflow workflow, Point position);

    TabBar CreateTabBar(Workflow workflow,Point position);

    Wizard CreateWizard(Workflow workflow,Point position);

    KanbanView CreateKanbanView(Workflow workflow, Point position);

    GanttView CreateGanttView(Workflow workflow, Point position);

    MatrixView CreateMatrixView(Workflow workflow, Point position);

    TimelineView CreateTimelineView(Workflow workflow, Point position);

    SchedulerView CreateSchedulerView(Workflow workflow, Point position);

    RecurrenceView CreateRecurrenceView(Workflow workflow, Point position);

    Note CreateNote(Workflow workflow,Point position);
}
