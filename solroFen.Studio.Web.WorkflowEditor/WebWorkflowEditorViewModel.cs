/*
 * Drives the web workflow editor: it creates items at canvas points, creates children of the
 * single selected item, adds toolbox prototypes where they are dropped, and starts edges from an
 * item. Canvas points become model points field by field; items are created through the web item
 * manager and edges through the edge manager. CreateEdgeFrom opens an undo group that it leaves
 * open, and the quick-create handle finishes it. Each new entry of Items gets a weak property
 * handler, and any collection change, or any move or resize of an item that is not an edge, makes
 * every edge update.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.TranslatableText;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage.DataClasses;
using solroFen.Studio.Core.WorkflowEditor;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.WorkflowEditor.Properties;
using solroFen.Studio.Web.WorkflowEditor.Strategies;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Base;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.ContextMenu;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Edge;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Form;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.List;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Tabs;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Wizard;
using Point = System.Windows.Point;

namespace solroFen.Studio.Web.WorkflowEditor;

/// <summary>
/// View model of the web workflow editor. The items are created through the web item manager at a
/// position of the canvas, the children of an item through the view model of the one selected
/// item; the new item is selected. The toolbox offers the prototypes of the item kinds, which are
/// added where they are dropped.
/// </summary>
public class WebWorkflowEditorViewModel : WorkflowEditorViewModel, IToolboxItemProvider
{
    /// <summary>
    /// The same repository goes to the base class; here it also turns dropped toolbox data into
    /// workflow items.
    /// </summary>
    private readonly IWebWorkflowRepository _repository;
    private readonly IWebWorkflowItemManager _itemManager;
    private readonly IWebEdgeManager _edgeManager;
    private readonly ViewModelFactory _factory;

    public WebWorkflowEditorViewModel(
        Core.Entities.Workflow.WorkflowEditor editor,
        WebWorkflowEditorManager manager,
        WebProject project,
        IDocumentCloser documentCloser,
        IWorkflowItemBaseManager baseManager,
        IWebWorkflowRepository repository,
        IWebWorkflowItemManager itemManager,
        IWebEdgeManager edgeManager,
        ICommandManager commandManager,
        StudioContext context,
        IApplicationKernel kernel)
        : base(editor, manager, documentCloser, baseManager, repository, kernel)
    {
        _repository = repository;
        _itemManager = itemManager;
        _edgeManager = edgeManager;
        // Built from the kernel; the methods of the Factory region only forward to it.
        _factory = new ViewModelFactory(kernel);
        Project = project;
        // Built once per editor and copied into a list, so every enumeration yields the same
        // definitions.
        ToolboxItems = new ToolBoxItemProvider().CreateToolboxItems().ToList();
        ContextMenuBuilder = new ContextMenuBuilder(this, commandManager, context);

        // Edges follow the items they join, so every move or resize of an item updates them.
        Items.CollectionChanged += Items_CollectionChanged;
    }

    public WebProject Project { get; }

    public IEnumerable<ToolboxItemDefinition> ToolboxItems { get; }

    #region Factory

    /// <summary>
    /// Item view models reach the factory through these methods of the editor view model.
    /// </summary>
    public TranslatableTextViewModel CreateTranslatableText(WorkflowItem item)
    {
        return _factory.CreateTranslatableText(item);
    }

    public Reference<Endpoint> CreateEndpointReference(Project project, Endpoint route)
    {
        return _factory.CreateEndpointReference(project, route);
    }

    public ComplexTitleStrategy CreateComplexTitleStrategy(FormViewModel form)
    {
        return _factory.CreateComplexTitleStrategy(form);
    }

    #endregion

    #region Items of the workflow

    /// <summary>
    /// Each Create* method turns the canvas point into a model point and hands the matching item
    /// manager call to Create, which skips it when no workflow is open.
    /// </summary>
    public void CreateEdge(Point position) => Create(w => _itemManager.CreateEdge(w, ToModel(position)));

    public void CreateRoute(Point position) => Create(w => _itemManager.CreateRoute(w, ToModel(position)));

    public void CreateAction(Point position) => Create(w => _itemManager.CreateAction(w, ToModel(position)));

    public void CreateContextMenu(Point position) => Create(w => _itemManager.CreateContextMenu(w, ToModel(position)));

    public void CreateListView(Point position) => Create(w => _itemManager.CreateListView(w, ToModel(position)));

    public void CreateForm(Point position) => Create(w => _itemManager.CreateForm(w, ToModel(position)));

    public void CreateTabBar(Point position) => Create(w => _itemManager.CreateTabBar(w, ToModel(position)));

    public void CreateWizard(Point position) => Create(w => _itemManager.CreateWizard(w, ToModel(position)));

    public void CreateKanbanView(Point position) => Create(w => _itemManager.CreateKanbanView(w, ToModel(position)));

    public void CreateGanttView(Point position) => Create(w => _itemManager.CreateGanttView(w, ToModel(position)));

    public void CreateMatrixView(Point position) => Create(w => _itemManager.CreateMatrixView(w, ToModel(position)));

    public void CreateTimelineView(Point position) => Create(w => _itemManager.CreateTimelineView(w, ToModel(position)));

    public void CreateSchedulerView(Point position) => Create(w => _itemManager.CreateSchedulerView(w, ToModel(position)));

    public void CreateRecurrenceView(Point position) => Create(w => _itemManager.CreateRecurrenceView(w, ToModel(position)));

    public void CreateNote(Point position) => Create(w => _itemManager.CreateNote(w, ToModel(position)));

    /// <summary>
    /// Adds the item a toolbox entry's prototype describes where it was dropped, and selects it.
    /// </summary>
    public void Drop(IEntityData data, Point position)
    {
        // Only WorkflowItemData is accepted; other entity data, or a drop with no open workflow,
        // changes nothing.
        if (Workflow is null || data is not WorkflowItemData itemData)
        {
            return;
        }

        // The repository builds a new item from the prototype data together with its parent; a
        // null result or a null item leaves the workflow unchanged.
        var result = _repository.LoadWorkflowItem(itemData, Workflow);
        if (result?.Item is null)
        {
            return;
        }

        // The null-forgiving Parent relies on the repository giving a parent with every item it
        // returns.
        _itemManager.AddItem(result.Item, result.Parent!, ToModel(position));
        Present(result.Item);
    }

    /// <summary>
    /// Starts an edge at the item, as one undo group that the edge's end handle finishes when it is
    /// dropped; the new edge is selected.
    /// </summary>
    public WebEdgeViewModel? CreateEdgeFrom(IWorkflowItemViewModel item)
    {
        if (Workflow is null)
        {
            return null;
        }

        // The group stays open after this method returns, including when no view model is found;
        // the quick-create handle finishes it once the end is dropped, or at once when it finds no
        // end handle.
        Workflow.UndoManager.StartGroup();

        var root = item.Root;
        // The start is the middle of the root item's right side: a root at (40, 60) that is 120
        // wide and 80 high gives (160, 100).
        var start = new Core.Contract.Point(root.Position.X + root.Width, root.Position.Y + root.Height / 2);
        var edge = _edgeManager.CreateEdge(Workflow, start);
        _edgeManager.SetStartItem(edge, item.Model, start, new Core.Contract.Size(100, 0), new Core.Contract.Point(0, 0), new Core.Contract.Point(100, 0));

        // Looks up the view model for the new model edge in Items; if none is there, nothing is
        // selected and null is returned.
        var viewModel = Items.OfType<WebEdgeViewModel>().FirstOrDefault(e => e.Model == edge);
        if (viewModel is not null)
        {
            Select(viewModel);
        }

        return viewModel;
    }

    /// <summary>
    /// Passes the item that the manager call returns to Present; without an open workflow the call
    /// is never made.
    /// </summary>
    private void Create(Func<Workflow, WorkflowItem> create)
    {
        if (Workflow is null)
        {
            return;
        }

        Present(create(Workflow));
    }

    /// <summary>
    /// Copies X and Y with no offset or scale, so (12.5, 30) stays (12.5, 30).
    /// </summary>
    private static Core.Contract.Point ToModel(Point position) => new(position.X, position.Y);

    #endregion

    #region Children of the selected item

    /// <summary>
    /// Each CanCreate* is true only when exactly one item is selected and it is the kind whose
    /// Create* adds the child; in every other case Create* does nothing.
    /// </summary>
    public bool CanCreateColumn() => GetSelected<ListViewModel>() is not null;

    /// <summary>
    /// Columns and fields do not pass through SelectCreated; selecting them is left to the method
    /// that is called.
    /// </summary>
    public void CreateColumn() => GetSelected<ListViewModel>()?.CreateAndSelectColumns();

    public bool CanCreateSection() => GetSelected<FormViewModel>() is not null;

    /// <summary>
    /// A null result, from no fitting selection or no created child, selects nothing.
    /// </summary>
    public void CreateSection() => SelectCreated(GetSelected<FormViewModel>()?.CreateSection());

    public bool CanCreateField() => GetSelected<SectionViewModel>() is not null;

    public void CreateField() => GetSelected<SectionViewModel>()?.CreateAndSelectFields();

    public bool CanCreateTab() => GetSelected<TabBarViewModel>() is not null;

    public void CreateTab() => SelectCreated(GetSelected<TabBarViewModel>()?.CreateTab());

    public bool CanCreatePage() => GetSelected<WizardViewModel>() is not null;

    public void CreatePage() => SelectCreated(GetSelected<WizardViewModel>()?.CreatePage());

    public bool CanCreateButton() => GetSelected<IBarViewViewModel>() is not null;

    /// <summary>
    /// Any single selected item that implements IBarViewViewModel can take a button, whatever its
    /// concrete kind.
    /// </summary>
    public void CreateButton() => SelectCreated(GetSelected<IBarViewViewModel>()?.CreateButton());

    public bool CanCreateContextMenuItem() => GetSelected<ContextMenuViewModel>() is not null;

    public void CreateContextMenuItem() => SelectCreated(GetSelected<ContextMenuViewModel>()?.CreateMenuItem());

    /// <summary>
    /// The one selected item when it is a <typeparamref name="T"/>; null for no selection, a
    /// selection of several items or an item of another kind.
    /// </summary>
    private T? GetSelected<T>() where T : class
    {
        // Taking two entries is enough to tell one selected item from several without counting
        // them all: three selected items give two entries and so null.
        var selected = SelectedItems.Take(2).ToList();
        return selected.Count == 1 ? selected[0] as T : null;
    }

    private void SelectCreated(IWorkflowItemViewModel? item)
    {
        if (item is not null)
        {
            Select(item);
        }
    }

    #endregion

    #region Edges

    private void Items_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        // Only new entries get a handler, and a Reset brings no NewItems. The weak manager does
        // not keep the editor alive through its items.
        foreach (var item in e.NewItems?.OfType<INotifyPropertyChanged>() ?? [])
        {
            PropertyChangedEventManager.AddHandler(item, Item_PropertyChanged, string.Empty);
        }

        // Every kind of change, removals included, updates all the edges.
        UpdateEdges();
    }

    private void Item_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Changes of an edge itself are ignored, so an edge's own Update cannot start another pass
        // over all the edges.
        if (sender is not WebEdgeViewModel && e.PropertyName is nameof(IWorkflowItemViewModel.Position)
                or nameof(IWorkflowItemViewModel.Width) or nameof(IWorkflowItemViewModel.Height))
        {
            UpdateEdges();
        }
    }

    private void UpdateEdges()
    {
        // The snapshot keeps the loop valid if Items changes while an edge updates.
        foreach (var edge in Items.OfType<WebEdgeViewModel>().ToList())
        {
            edge.Update();
        }
    }

    #endregion
}
