/*
 * Builds editor view models for workflow model objects by resolving each one from the application
 * kernel and, in most cases, calling Initialize before returning it.
 * CreatePositionableWorkflowItem sends a top-level model to the matching Create method. Child
 * items such as columns, sections, fields, tabs, pages, setters and buttons have their own
 * methods, which also take the owning view model and assign it to Parent. Editor item view models
 * receive the shared editor as their first resolution argument, while title elements and the title
 * and view-bar strategies receive the factory itself. The translatable-text, endpoint-reference
 * and complex-title methods return their objects without calling Initialize.
 */
using solroFen.Studio.Core.Contract.Controls;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.TranslatableText;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.Utilities;
using solroFen.Studio.Core.WorkflowEditor;
using solroFen.Studio.Core.WorkflowEditor.Note;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Controls.Routes;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.WorkflowEditor.Properties;
using solroFen.Studio.Web.WorkflowEditor.Strategies;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Action;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Base;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Button;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.ContextMenu;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Edge;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Form;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.GanttView;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.KanbanView;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.List;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.MatrixView;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.RecurrenceView;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Route;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.SchedulerView;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Tabs;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.TimelineView;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Wizard;
using WorkflowItem = solroFen.Studio.Core.Entities.Workflow.WorkflowItem;
using solroFen.Studio.Core.Menus;

namespace solroFen.Studio.Web.WorkflowEditor
{
    /// <summary>
    /// Holds no state beyond the editor and kernel it was built with, so one instance can create
    /// any number of view models for that editor.
    /// </summary>
    public class WorkflowItemFactory
    {
        /// <summary>
        /// Passed first to the kernel for each editor item view model, so all items created by one
        /// factory share this editor.
        /// </summary>
        private readonly WebWorkflowEditorViewModel _editor;
        /// <summary>
        /// Container that builds every object returned here except the endpoint Reference, which is
        /// constructed directly around a resolved selector.
        /// </summary>
        private readonly IApplicationKernel _applicationKernel;

        public WorkflowItemFactory(WebWorkflowEditorViewModel editor, IApplicationKernel kernel)
        {
            _editor = editor;
            _applicationKernel = kernel;
        }

        /// <summary>
        /// Returns null for any model type without an arm, so callers must handle null. Arms are
        /// tested top to bottom, so if a model type derives from another listed type, whichever of
        /// the two appears first decides the view model.
        /// </summary>
        public WorkflowItemViewModel? CreatePositionableWorkflowItem(WorkflowItem workflowItem)
        {
            return workflowItem switch
            {
                WebEdge edge => CreateEdge(edge),
                List listView => CreateListView(listView),
                Form form => CreateForm(form),
                TabBar tabBar => CreateTabBar(tabBar),
                Wizard wizard => CreateWizard(wizard),
                ActionView actionView => CreateActionView(actionView),
                Route route => CreateRoute(route),
                ContextMenu contextMenu => CreateContextMenu(contextMenu),
                KanbanView kanbanView => CreateKanbanView(kanbanView),
                GanttView ganttView => CreateGanttView(ganttView),
                MatrixView matrixView => CreateMatrixView(matrixView),
                TimelineView timelineView => CreateTimelineView(timelineView),
                SchedulerView schedulerView => CreateSchedulerView(schedulerView),
                RecurrenceView recurrenceView => CreateRecurrenceView(recurrenceView),
                Note note => CreateNoteView(note),
                _ => null
            };
        }

        public WebEdgeViewModel CreateEdge(WebEdge edge)
        {
            // Resolves with the editor and the model, then calls Initialize; the other top-level
            // creators below follow the same two steps.
            var viewModel = _applicationKernel.Resolve<WebEdgeViewModel>(_editor, edge);
            viewModel.Initialize();
            return viewModel;
        }

        public ListViewModel CreateListView(List listView)
        {
            var viewModel = _applicationKernel.Resolve<ListViewModel>(_editor, listView);
            viewModel.Initialize();
            return viewModel;
        }

        public ColumnViewModel CreateListColumn(Column column, ListViewModel listView)
        {
            // The parent list view is passed to the kernel and also assigned to Parent before
            // Initialize, so Parent is already set when Initialize runs; the section, field, tab,
            // page and setter methods keep the same order.
            var viewModel = _applicationKernel.Resolve<ColumnViewModel>(_editor, column, listView);
            viewModel.Parent = listView;
            viewModel.Initialize();
            return viewModel;
        }

        public FormViewModel CreateForm(Form form)
        {
            var viewModel = _applicationKernel.Resolve<FormViewModel>(_editor, form);
            viewModel.Initialize();
            return viewModel;
        }

        public SectionViewModel CreateSection(Section section, FormViewModel form)
        {
            var viewModel = _applicationKernel.Resolve<SectionViewModel>(_editor, section, form);
            viewModel.Parent = form;
            viewModel.Initialize();
            return viewModel;
        }

        public FieldViewModel CreateField(Field field, SectionViewModel section)
        {
            var viewModel = _applicationKernel.Resolve<FieldViewModel>(_editor, field, section);
            viewModel.Parent = section;
            viewModel.Initialize();
            return viewModel;
        }

        public TabBarViewModel CreateTabBar(TabBar tabBar)
        {
            var viewModel = _applicationKernel.Resolve<TabBarViewModel>(_editor, tabBar);
            viewModel.Initialize();
            return viewModel;
        }

        public TabViewModel CreateTab(Tab tab, TabBarViewModel tabView)
        {
            var viewModel = _applicationKernel.Resolve<TabViewModel>(_editor, tab, tabView);
            viewModel.Parent = tabView;
            viewModel.Initialize();
            return viewModel;
        }

        public WizardViewModel CreateWizard(Wizard wizard)
        {
            var viewModel = _applicationKernel.Resolve<WizardViewModel>(_editor, wizard);
            viewModel.Initialize();
            return viewModel;
        }

        public PageViewModel CreatePage(Page page, WizardViewModel wizard)
        {
            var viewModel = _applicationKernel.Resolve<PageViewModel>(_editor, page, wizard);
            viewModel.Parent = wizard;
            viewModel.Initialize();
            return viewModel;
        }

        public ActionViewViewModel CreateActionView(ActionView actionView)
        {
            var viewModel = _applicationKernel.Resolve<ActionViewViewModel>(_editor, actionView);
            viewModel.Initialize();
            return viewModel;
        }

        public RouteViewModel CreateRoute(Route route)
        {
            var viewModel = _applicationKernel.Resolve<RouteViewModel>(_editor, route);
            viewModel.Initialize();
            return viewModel;
        }

        /// <summary>
        /// Internal, unlike its siblings, so only code in this assembly can create setters.
        /// </summary>
        internal SetterViewModel CreateSetter(Setter setter, RouteViewModel route)
        {
            var viewModel = _applicationKernel.Resolve<SetterViewModel>(_editor, setter, route);
            viewModel.Parent = route;
            viewModel.Initialize();
            return viewModel;
        }

        public ContextMenuViewModel CreateContextMenu(ContextMenu contextMenu)
        {
            var viewModel = _applicationKernel.Resolve<ContextMenuViewModel>(_editor, contextMenu);
            viewModel.Initialize();
            return viewModel;
        }

        /// <summary>
        /// Unlike the other child creators, the parent is not passed to the kernel and is only
        /// assigned to Parent, which accepts any WorkflowItemViewModel.
        /// </summary>
        public ButtonViewModel CreateButton(Button button, WorkflowItemViewModel parent)
        {
            var viewModel = _applicationKernel.Resolve<ButtonViewModel>(_editor, button);
            viewModel.Parent = parent;
            viewModel.Initialize();
            return viewModel;
        }
        
        public KanbanViewViewModel CreateKanbanView(KanbanView kanbanView)
        {
            var viewModel = _applicationKernel.Resolve<KanbanViewViewModel>(_editor, kanbanView);
            viewModel.Initialize();
            return viewModel;
        }

        public GanttViewViewModel CreateGanttView(GanttView ganttView)
        {
            var viewModel = _applicationKernel.Resolve<GanttViewViewModel>(_editor, ganttView);
            viewModel.Initialize();
            return viewModel;
        }

        public MatrixViewViewModel CreateMatrixView(MatrixView matrixView)
        {
            var viewModel = _applicationKernel.Resolve<MatrixViewViewModel>(_editor, matrixView);
            viewModel.Initialize();
            return viewModel;
        }

        public TimelineViewViewModel CreateTimelineView(TimelineView timelineView)
        {
            var viewModel = _applicationKernel.Resolve<TimelineViewViewModel>(_editor, timelineView);
            viewModel.Initialize();
            return viewModel;
        }

        public SchedulerViewViewModel CreateSchedulerView(SchedulerView schedulerView)
        {
            var viewModel = _applicationKernel.Resolve<SchedulerViewViewModel>(_editor, schedulerView);
            viewModel.Initialize();
            return viewModel;
        }

        public RecurrenceViewViewModel CreateRecurrenceView(RecurrenceView recurrenceView)
        {
            var viewModel = _applicationKernel.Resolve<RecurrenceViewViewModel>(_editor, recurrenceView);
            viewModel.Initialize();
            return viewModel;
        }

        /// <summary>
        /// Builds the text view model for the item's solution through the overload below, then
        /// seeds Text with the item's current Name; a null item or Project throws here.
        /// </summary>
        public TranslatableTextViewModel CreateTranslatableText(WorkflowItem item)
        {
            var viewModel = CreateTranslatableText(item.Project.Solution);
            viewModel.Text = item.Name;
            return viewModel;
        }

        /// <summary>
        /// Resolves with the solution alone, without the editor, and makes no Initialize call.
        /// </summary>
        public TranslatableTextViewModel CreateTranslatableText(Core.Entities.SolutionItems.Solution solution)
        {
            return _applicationKernel.Resolve<TranslatableTextViewModel>(solution);
        }

        /// <summary>
        /// A new EndpointSelector is resolved for the given project, and its SelectEndpoint method
        /// becomes the reference's selection callback. The constructor's second argument is null,
        /// and the passed endpoint is then set through ReferencedItem.
        /// </summary>
        public Reference<Endpoint> CreateEndpointReference(Core.Entities.SolutionItems.Project project, Endpoint route)
        {
            var routeManager = _applicationKernel.Resolve<EndpointSelector>(project);
            return new Reference<Endpoint>(routeManager.SelectEndpoint, null)
            {
                ReferencedItem = route
            };
        }

        /// <summary>
        /// Passes the form and this factory rather than the editor; the strategy is returned
        /// without Initialize.
        /// </summary>
        public ComplexTitleStrategy CreateComplexTitleStrategy(FormViewModel form)
        {
            return _applicationKernel.Resolve<ComplexTitleStrategy>(form, this);
        }

        /// <summary>
        /// Title elements also receive this factory alongside the form, and they are initialized
        /// before being returned.
        /// </summary>
        public TitleElementViewModel CreateTitleElement(TitleElement titleElement, FormViewModel form)
        {
            var viewModel = _applicationKernel.Resolve<TitleElementViewModel>(titleElement, form, this);
            viewModel.Initialize();
            return viewModel;
        }

        /// <summary>
        /// Resolves the strategy against the bar view and this factory and initializes it; the
        /// local is named viewModel but holds a ViewBarStrategy.
        /// </summary>
        public ViewBarStrategy CreateViewBarStrategy(BarViewViewModel barView)
        {
            var viewModel = _applicationKernel.Resolve<ViewBarStrategy>(barView, this);
            viewModel.Initialize();
            return viewModel;
        }

        /// <summary>
        /// Reached from the last typed arm of CreatePositionableWorkflowItem as well as from direct
        /// calls.
        /// </summary>
        public NoteViewModel CreateNoteView(Note note)
        {
            var viewModel = _applicationKernel.Resolve<NoteViewModel>(_editor, note);
            viewModel.Initialize();
            return viewModel;
        }
    }
}
