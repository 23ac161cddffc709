/*
 * Acts as a single entry point for placing web workflow items: each public method hands its
 * arguments unchanged to one injected manager and returns that manager's result, adding no logic
 * of its own. AddItem goes to the base item manager, and every Create method passes the target
 * workflow and a position to the manager for its item kind. The class keeps only the injected
 * references, so undo handling, naming and validation all come from those managers, and no call
 * order between its methods is needed here.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Managers;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Routines.Managers;

/// <summary>
/// Works purely by forwarding, so adding a new item kind means adding a constructor parameter, a
/// field and a forwarding method.
/// </summary>
internal class WebWorkflowItemManager : IWebWorkflowItemManager
{
    /// <summary>
    /// Serves only AddItem; each other field serves exactly one Create method below.
    /// </summary>
    private readonly IWorkflowItemBaseManager _baseManager;
    private readonly IWebEdgeManager _edgeManager;
    private readonly IRouteManager _routeManager;
    private readonly IActionViewManager _actionManager;
    private readonly IContextMenuManager _contextMenuManager;
    private readonly IListManager _listViewManager;
    private readonly IFormManager _formManager;
    private readonly ITabBarManager _tabBarManager;
    private readonly IWizardManager _wizardManager;
    private readonly IKanbanViewManager _kanbanViewManager;
    private readonly IGanttViewManager _ganttViewManager;
    private readonly IMatrixViewManager _matrixViewManager;
    private readonly ITimelineViewManager _timelineViewManager;
    private readonly ISchedulerViewManager _schedulerViewManager;
    private readonly IRecurrenceViewManager _recurrenceViewManager;
    private readonly INoteManager _noteManager;

    /// <summary>
    /// All sixteen dependencies are stored as given without null checks, so a missing one fails
    /// only when the method that uses it is called.
    /// </summary>
    public WebWorkflowItemManager(IWorkflowItemBaseManager baseManager, IWebEdgeManager edgeManager, IRouteManager routeManager, IActionViewManager actionManager, IContextMenuManager contextMenuManager, IListManager listViewManager, IFormManager formManager, ITabBarManager tabBarManager, IWizardManager wizardManager, IKanbanViewManager kanbanViewManager, IGanttViewManager ganttViewManager, IMatrixViewManager matrixViewManager, ITimelineViewManager timelineViewManager, ISchedulerViewManager schedulerViewManager, IRecurrenceViewManager recurrenceViewManager, INoteManager noteManager)
    {
        _baseManager = baseManager;
        _edgeManager = edgeManager;
        _routeManager = routeManager;
        _actionManager = actionManager;
        _contextMenuManager = contextMenuManager;
        _listViewManager = listViewManager;
        _formManager = formManager;
        _tabBarManager = tabBarManager;
        _wizardManager = wizardManager;
        _kanbanViewManager = kanbanViewManager;
        _ganttViewManager = ganttViewManager;
        _matrixViewManager = matrixViewManager;
        _timelineViewManager = timelineViewManager;
        _schedulerViewManager = schedulerViewManager;
        _recurrenceViewManager = recurrenceViewManager;
        _noteManager = noteManager;
    }

    /// <summary>
    /// Passes the item, its optional parent (the signature allows null) and the position straight
    /// to the base manager; nothing is returned to the caller.
    /// </summary>
    public void AddItem(WorkflowItem item, WorkflowItem? parent, Point position)
    {
        _baseManager.AddItem(item, parent, position);
    }

    /// <summary>
    /// Workflow is written with its full namespace because Workflow also names namespaces imported
    /// at the top of this file.
    /// </summary>
    public WebEdge CreateEdge(Core.Entities.Workflow.Workflow workflow, Point position)
    {
        return _edgeManager.CreateEdge(workflow, position);
    }

    /// <summary>
    /// Like every Create method here, this returns the created item so the caller can use it at
    /// once without looking it up.
    /// </summary>
    public Entities.Route CreateRoute(Core.Entities.Workflow.Workflow workflow, Point position)
    {
        return _routeManager.CreateRoute(workflow, position);
    }

    public ActionView CreateAction(Core.Entities.Workflow.Workflow workflow, Point position)
    {
        return _actionManager.CreateAction(workflow, position);
    }

    public ContextMenu CreateContextMenu(Core.Entities.Workflow.Workflow workflow, Point position)
    {
        return _contextMenuManager.CreateContextMenu(workflow, position);
    }

    /// <summary>
    /// The public name says ListView but the call goes to CreateList, and the returned type is this
    /// project's non-generic List, not a collections list.
    /// </summary>
    public List CreateListView(Core.Entities.Workflow.Workflow workflow, Point position)
    {
        return _listViewManager.CreateList(workflow, position);
    }

    public Form CreateForm(Core.Entities.Workflow.Workflow workflow, Point position)
    {
        return _formManager.CreateForm(workflow, position);
    }

    public TabBar CreateTabBar(Core.Entities.Workflow.Workflow workflow, Point position)
    {
        return _tabBarManager.CreateTabBar(workflow, position);
    }

    public Wizard CreateWizard(Core.Entities.Workflow.Workflow workflow, Point position)
    {
        return _wizardManager.CreateWizard(workflow, position);
    }

    public KanbanView CreateKanbanView(Core.Entities.Workflow.Workflow workflow, Point position)
    {
        return _kanbanViewManager.CreateKanbanView(workflow, position);
    }

    public GanttView CreateGanttView(Core.Entities.Workflow.Workflow workflow, Point position)
    {
        return _ganttViewManager.CreateGanttView(workflow, position);
    }

    public MatrixView CreateMatrixView(Core.Entities.Workflow.Workflow workflow, Point position)
    {
        return _matrixViewManager.CreateMatrixView(workflow, position);
    }

    public TimelineView CreateTimelineView(Core.Entities.Workflow.Workflow workflow, Point position)
    {
        return _timelineViewManager.CreateTimelineView(workflow, position);
    }

    public SchedulerView CreateSchedulerView(Core.Entities.Workflow.Workflow workflow, Point position)
    {
        return _schedulerViewManager.CreateSchedulerView(workflow, position);
    }

    public RecurrenceView CreateRecurrenceView(Core.Entities.Workflow.Workflow workflow, Point position)
    {
        return _recurrenceViewManager.CreateRecurrenceView(workflow, position);
    }

    /// <summary>
    /// Notes follow the same workflow-and-position pattern as the views above.
    /// </summary>
    public Note CreateNote(Core.Entities.Workflow.Workflow workflow, Point position)
    {
        return _noteManager.CreateNote(workflow, position);
    }
}
