/*
 * Sends stored workflow item records to the matching type-specific parser and back. A load first
 * resolves the workflow from the context and tries the top-level record types. Only if that yields
 * nothing does it try the nested types, attaching them to the context or to its direct parent when
 * that is the expected container. A save switches on the entity type and returns the record built
 * by the matching parser. All helper parsers are created once per instance and shared by both
 * directions.
 */
using solroFen.Studio.Core.FileStorage.DataClasses;

using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.Parsing;

internal class WorkflowItemParser
{
    private readonly WebEdgeParser _edgeParser = new WebEdgeParser();

    /// <summary>
    /// Legacy and current parsers sit side by side; the legacy ones are used only for loading,
    /// since SaveWorkflowItem never calls them.
    /// </summary>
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
    /// Reads one stored item, legacy records (pre-2.5 views and routes) included. Items at the top
    /// of the diagram are built in the context's workflow; nested ones (columns, sections, fields,
    /// title elements, tabs, pages, buttons) need a matching container as context and name it as
    /// Parent. Unknown records, and the null the type converter gives for an unknown type, yield
    /// null.
    /// </summary>
#pragma warning disable CS0618 // The obsolete records are still read.
    public LoadWorkflowItemResult? LoadWorkflowItem(WorkflowItemData? workflowItemData, EditorEntity context)
    {
        // A Workflow context is used as is, and any other WorkflowItem contributes its Workflow.
        // Any other context ends the load with null before the record is examined.
        var workflow = context as Core.Entities.Workflow.Workflow ?? (context as WorkflowItem)?.Workflow;
        if (workflow is null)
            return null;

        // Type patterns test the runtime type in order, so the order only matters among record
        // types that derive from one another.
        WorkflowItem? item = workflowItemData switch
        {
            WebEdgeData data => _edgeParser.LoadEdge(data, workflow),
            RouteData data => _routeParser.LoadRoute(data, workflow),
            RouteViewData data => _routeViewParser.LoadRoute(data, workflow),
            ActionData data => _actionViewParser.LoadAction(data, workflow),
            ContextMenuData data => _barParser.LoadContextMenu(data, workflow),
            ListData data => _listParser.LoadList(data, workflow),
            ListViewData data => _listViewParser.LoadList(data, workflow),
            FormData data => _formParser.LoadForm(data, workflow),
            DetailViewData data => _detailViewParser.LoadForm(data, workflow),
            TabBarData data => _tabBarParser.LoadTabBar(data, workflow),
            TabViewData data => _tabViewParser.LoadTabBar(data, workflow),
            WizardData data => _wizardParser.LoadWizard(data, workflow),
            WizardViewData data => _wizardViewParser.LoadWizard(data, workflow),
            KanbanViewData data => _kanbanViewParser.LoadKanbanView(data, workflow),
            GanttViewData data => _ganttViewParser.LoadGanttView(data, workflow),
            MatrixViewData data => _matrixViewParser.LoadMatrixView(data, workflow),
            TimelineViewData data => _timelineViewParser.LoadTimelineView(data, workflow),
            SchedulerViewData data => _schedulerViewParser.LoadSchedulerView(data, workflow),
            RecurrenceViewData data => _recurringViewParser.LoadRecurrenceView(data, workflow),
            NoteData data => _noteParser.LoadNote(data, workflow),
            _ => null
        };

        // Only a non-null item counts here; otherwise the record gets a second try as a nested
        // item.
        if (item != null)
            return new LoadWorkflowItemResult { Item = item };

        // Example: a FieldData loaded with a Field as context, whose Parent is a Section, is built
        // into that Section and returned with the Section as Parent. With a Form as context,
        // neither the Form nor its parent is a Section, so the result is null.
        return workflowItemData switch
        {
            ColumnData data => LoadResolvingContext(p => p is Entities.List, data, context, (d, p) => _listParser.LoadColumn(d, (Entities.List)p)),
            SectionData data => LoadResolvingContext(p => p is Form, data, context, (d, p) => _formParser.LoadSection(d, (Form)p)),
            FieldData data => LoadResolvingContext(p => p is Entities.Section, data, context, (d, p) => _formParser.LoadField(d, (Entities.Section)p)),
            TitleElementData data => LoadResolvingContext(p => p is Form, data, context, (d, p) => _formParser.LoadTitleElement(d, (Form)p)),
            TabData data => LoadResolvingContext(p => p is TabBar, data, context, (d, p) => _tabBarParser.LoadTab(d, (TabBar)p)),
            PageData data => LoadResolvingContext(p => p is Wizard, data, context, (d, p) => _wizardParser.LoadPage(d, (Wizard)p)),
            ButtonData data => LoadResolvingContext(p => p is BarView or ContextMenu, data, context, (d, p) => _barParser.LoadButton(d, p)),
            _ => null
        };
    }
#pragma warning restore CS0618

    /// <summary>
    /// This helper is shared by every nested record kind: matches names the container type, and
    /// func builds the item inside the container that was chosen.
    /// </summary>
    private LoadWorkflowItemResult LoadResolvingContext<TData>(
        Predicate<WebWorkflowItem> matches,
        TData data,
        EditorEntity context,
        Func<TData, WebWorkflowItem, WebWorkflowItem> func)
    {
        // Without a web item there is no container to search, so a nested load gives null.
        if (context is not WebWorkflowItem webWorkflowItem)
            return null;
        
        // The context itself is tried first, so choosing the container directly builds the item
        // there.
        if (matches(webWorkflowItem))
        {
            var item = func(data, webWorkflowItem);
                
            // Parent reports the container actually used, which in the next branch differs from
            // the context.
            return new LoadWorkflowItemResult
            {
                Item = item, 
                Parent = webWorkflowItem
            };
        }
            
        // This goes exactly one level up. Grandparents are not searched, so a context two levels
        // below the container yields null.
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
    
    public WorkflowItemData? SaveWorkflowItem(WorkflowItem workflowItem)
    {
        // Cases are tried from top to bottom, so a subtype of an earlier case's type would be
        // saved by that earlier parser.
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
            // Every Wizard is saved through WizardParser, including ones read from wizard view
            // records, so they are written back as WizardData.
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

            // Any entity type not listed above gives null, and the caller must handle that.
            default:
                return null;
        }
    }
}
