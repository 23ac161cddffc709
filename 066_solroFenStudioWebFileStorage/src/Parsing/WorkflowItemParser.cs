using solroFen.Studio.Core.FileStorage.DataClasses;

using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.FileStorage.Parsing;

/// <summary>
/// Dispatches workflow items to the parser for their concrete type; only the current record formats
/// are written.
/// </summary>
internal class WorkflowItemParser
{
    private readonly WebEdgeParser _edgeParser = new WebEdgeParser();

    private readonly ListViewParser _listViewParser = new ListViewParser();
    private readonly ListParser _listParser = new ListParser();

    private readonly DetailViewParser _detailViewParser = new DetailViewParser();
    private readonly FormParser _formParser = new FormParser();
    
    private readonly ActionViewParser _actionViewParser = new ActionViewParser();
    private readonly RouteViewParser _routeViewParser = new RouteViewParser();
    private readonly RouteParser _routeParser = new RouteParser();

    private readonly TabViewParser _tabViewParser = new TabViewParser();
    private readonly TabBarParser _tabBarParser = new TabBarParser();

    private readonly WizardViewParser _wizardViewParser = new WizardViewParser();
    private readonly WizardParser _wizardParser = new WizardParser();

    private readonly BarParser _barParser = new BarParser();

    private readonly KanbanViewParser _kanbanViewParser = new KanbanViewParser();
    private readonly GanttViewParser _ganttViewParser = new GanttViewParser();
    private readonly MatrixViewParser _matrixViewParser = new MatrixViewParser();
    private readonly TimelineViewParser _timelineViewParser = new TimelineViewParser();
    private readonly SchedulerViewParser _schedulerViewParser = new SchedulerViewParser();
    private readonly RecurrenceViewParser _recurringViewParser = new RecurrenceViewParser();
    
    private readonly Studio.Core.FileStorage.Parsing.NoteParser _noteParser = new Studio.Core.FileStorage.Parsing.NoteParser();
    
    /// <summary>
    /// Tries the context itself, then its direct parent, and returns null if neither is a matching
    /// WebWorkflowItem.
    /// </summary>
    private LoadWorkflowItemResult LoadResolvingContext<TData>(
        Predicate<WebWorkflowItem> matches,
        TData data,
        EditorEntity context,
        Func<TData, WebWorkflowItem, WebWorkflowItem> func)
    {
        // Contexts that are not web workflow items never produce a result.
        if (context is not WebWorkflowItem webWorkflowItem)
            return null;
        
        if (matches(webWorkflowItem))
        {
            var item = func(data, webWorkflowItem);
                
            return new LoadWorkflowItemResult
            {
                Item = item, 
                Parent = webWorkflowItem
            };
        }
            
        // Only one level up is checked; a grandparent that matches is ignored.
        if (webWorkflowItem.Parent is WebWorkflowItem { } parent && matches(parent))
        {
            var item = func(data, parent);
            return new LoadWorkflowItemResult
            {
                Item = item,
                Parent = parent
            };
        }

        return null;
    }
    
    /// <summary>
    /// Returns null for any item type not listed here, so callers must handle unsaved items.
    /// </summary>
    public WorkflowItemData? SaveWorkflowItem(WorkflowItem workflowItem)
    {
        // Order matters for derived types: a subtype must be matched before any base type listed
        // above it, or it would be saved by the base type's parser.
        switch (workflowItem)
        {
            case WebEdge sxdEdge:
                return _edgeParser.SaveEdge(sxdEdge);
            case Route route:
                return _routeParser.SaveRoute(route);
            case ActionView action:
                return _actionViewParser.SaveAction(action);
            case ContextMenu contextMenu:
                return _barParser.SaveContextMenu(contextMenu);
            case Entities.Button button:
                return _barParser.SaveButton(button);
            case Entities.List list:
                return _listParser.SaveList(list);
            case Entities.Column column:
                return _listParser.SaveColumn(column);
            case Form form:
                return _formParser.SaveForm(form);
            case Entities.Section section:
                return _formParser.SaveSection(section);
            case Entities.Field field:
                return _formParser.SaveField(field);
            case Entities.TitleElement titleElement:
                return _formParser.SaveTitleElement(titleElement);
            case TabBar tabBar:
                return _tabBarParser.SaveTabBar(tabBar);
            case Entities.Tab tab:
                return _tabBarParser.SaveTab(tab);
            // Wizards are always saved with the current parser, so older wizard view records are
            // converted on the next save.
            case Wizard wizard:
                return _wizardParser.SaveWizard(wizard);
            case Entities.Page page:
                return _wizardParser.SavePage(page);
            case KanbanView kanbanView:
                return _kanbanViewParser.SaveKanbanView(kanbanView);
            case GanttView ganttView:
                return _ganttViewParser.SaveGanttView(ganttView);
            case MatrixView matrixView:
                return _matrixViewParser.SaveMatrixView(matrixView);
            case TimelineView timelineView:
                return _timelineViewParser.SaveTimelineView(timelineView);
            case SchedulerView schedulerView:
                return _schedulerViewParser.SaveSchedulerView(schedulerView);
            case RecurrenceView recurringView:
                return _recurringViewParser.SaveRecurrenceView(recurringView);
            case Core.Entities.Workflow.Note note:
                return _noteParser.SaveNote(note);

            // Unknown item types are skipped rather than raising an error.
            default:
                return null;
        }
    }
}
