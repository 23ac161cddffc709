using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using solroFen.Studio.Core.Contract.Docking;
using solroFen.Studio.Core.Contract.Documents;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.WorkflowEditor.Properties;
using Point = System.Windows.Point;

namespace solroFen.Studio.Core.WorkflowEditor;

/// <summary>
/// Base of the view models of the workflow editors. Items holds one view model per top-level item
/// of the workflow and follows the workflow's items; the view models of the item types are found
/// in the assembly of the derived editor. Every change of the model goes through the item
/// manager, so it can be undone.
/// </summary>
public abstract class WorkflowEditorViewModel : EditorViewModel, ISelector
{
    /// <summary>
    /// The clipboard format of copied workflow items, the text the workflow repository writes.
    /// </summary>
    private const string ClipboardFormat = "solroFen.Studio.WorkflowItems";

    private readonly Entities.Workflow.WorkflowEditor _editor;
    private readonly ViewModelFactory _factory;
    private readonly WorkflowClipboard _clipboard;
    private readonly WorkflowInspector _inspector;
    private Workflow? _workflow;

    protected WorkflowEditorViewModel(
        Entities.Workflow.WorkflowEditor editor,
        IEditorManager manager,
        IDocumentCloser documentCloser,
        IWorkflowItemBaseManager itemManager,
        IWorkflowRepository repository,
        IApplicationKernel kernel)
        : base(editor, manager, documentCloser)
    {
        _editor = editor;
        ItemManager = itemManager;
        _factory = new ViewModelFactory(this, kernel);
        _clipboard = new WorkflowClipboard(itemManager, repository, Translations.PasteItems);
        _inspector = new WorkflowInspector(this);

        // The workflow is set once the file is loaded, after the editor was created.
        PropertyChangedEventManager.AddHandler(editor, Editor_WorkflowChanged, nameof(editor.Workflow));
    }

    public Workflow? Workflow => _editor.Workflow;

    public IWorkflowItemBaseManager ItemManager { get; }

    public ObservableCollection<IWorkflowItemViewModel> Items { get; } = new();

    /// <summary>
    /// The top-level items and all their descendants.
    /// </summary>
    public IEnumerable<IWorkflowItemViewModel> AllItems => Items.Flatten(i => i.Items);

    public IEnumerable<IWorkflowItemViewModel> SelectedItems => AllItems.Where(i => i.IsSelected);

    public IEnumerable<IInspectable> SelectedElements => SelectedItems;

    public IInspector Inspector => _inspector;

    /// <summary>
    /// Builds the context menu of the selection; it is rebuilt whenever the selection changes.
    /// </summary>
    public IContextMenuBuilder? ContextMenuBuilder { get; protected set; }

    public virtual void Initialize()
    {
        Build();
    }

    public T CreateViewModel<T>(WorkflowItem workflowItem, IWorkflowItemViewModel? parent = null)
        where T : class, IWorkflowItemViewModel
    {
        return _factory.CreateViewModel<T>(workflowItem, parent!);
    }

    #region Selection

    public void Select(IWorkflowItemViewModel item)
    {
        SetSelection(i => i == item);
    }

    public void SelectRange(IEnumerable<IWorkflowItemViewModel> items)
    {
        var selection = items.ToList();
        SetSelection(selection.Contains);
    }

    public void AddToSelection(IEnumerable<IWorkflowItemViewModel> items)
    {
        var added = items.ToList();
        SetSelection(i => i.IsSelected || added.Contains(i));
    }

    public void RemoveFromSelection(IEnumerable<IWorkflowItemViewModel> items)
    {
        var removed = items.ToList();
        SetSelection(i => i.IsSelected && !removed.Contains(i));
    }

    public void Deselect()
    {
        SetSelection(_ => false);
    }

    /// <summary>
    /// Selects the top-level items; their children are deselected.
    /// </summary>
    public void SelectAllRootItems()
    {
        SetSelection(Items.Contains);
    }

    public void Present(Entity target)
    {
        var match = AllItems.FirstOrDefault(i => i.Model == target) ?? AllItems.FirstOrDefault(i => i.Model.Id == target.Id);

        if (match is not null)
        {
            Select(match);
        }
    }

    /// <summary>
    /// Sets IsSelected of every item; the selection is reported only when it changed.
    /// </summary>
    private void SetSelection(Func<IWorkflowItemViewModel, bool> isSelected)
    {
        var changed = false;

        foreach (var item in AllItems.ToList())
        {
            var selected = isSelected(item);
            if (item.IsSelected != selected)
            {
                item.IsSelected = selected;
                changed = true;
            }
        }

        if (changed)
        {
            OnSelectionChanged();
        }
    }

    protected virtual void OnSelectionChanged()
    {
        ContextMenuBuilder?.Build();
        RaisePropertyChanged(nameof(SelectedElements));
    }

    #endregion

    #region Editing

    /// <summary>
    /// Applies the positions a drag gave to the moved items to their models, as one undo step.
    /// </summary>
    public void MoveElements(IEnumerable<ElementsMovedData> elements)
    {
        var moves = elements
            .Select(e => (Item: e.Item.DataContext as IWorkflowItemViewModel, e.NewPosition))
            .Where(m => m.Item is not null)
            .Select(m => (m.Item!.Model, new Contract.Point(m.NewPosition.X, m.NewPosition.Y)))
            .ToList();

        if (moves.Count > 0)
        {
            ItemManager.MoveRange(moves);
        }
    }

    public bool CanDelete()
    {
        return SelectedItems.Any() && SelectedItems.All(i => i is not WorkflowItemViewModel { CanBeDeleted: false });
    }

    public void Delete()
    {
        if (!CanDelete())
        {
            return;
        }

        ItemManager.RemoveRange(GetSelectedModels());
        OnSelectionChanged();
    }

    public bool CanCopy()
    {
        return SelectedItems.Any();
    }

    public void Copy()
    {
        if (!CanCopy())
        {
            return;
        }

        Clipboard.SetData(ClipboardFormat, _clipboard.Copy(GetSelectedModels()));
    }

    public bool CanCut()
    {
        return CanCopy() && CanDelete();
    }

    public void Cut()
    {
        if (!CanCut())
        {
            return;
        }

        Clipboard.SetData(ClipboardFormat, _clipboard.Cut(GetSelectedModels()));
        OnSelectionChanged();
    }

    public bool CanPaste()
    {
        return Workflow is not null && Clipboard.ContainsData(ClipboardFormat);
    }

    /// <summary>
    /// Pastes the copied items with their top-left corner at <paramref name="position"/>, a model
    /// position, and selects them.
    /// </summary>
    public void Paste(Point position)
    {
        if (Workflow is null || Clipboard.GetData(ClipboardFormat) is not string text)
        {
            return;
        }

        var pasted = _clipboard.Paste(text, Workflow, new Contract.Point(position.X, position.Y));
        SelectRange(AllItems.Where(i => pasted.Contains(i.Model)));
    }

    /// <summary>
    /// The models of the selected items, without those whose parent is selected too: these go
    /// along with their parent.
    /// </summary>
    private WorkflowItem[] GetSelectedModels()
    {
        return SelectedItems.Where(i => !HasSelectedParent(i)).Select(i => i.Model).ToArray();
    }

    private static bool HasSelectedParent(IWorkflowItemViewModel item)
    {
        for (var parent = item.Parent; parent is not null; parent = parent.Parent)
        {
            if (parent.IsSelected)
            {
                return true;
            }
        }

        return false;
    }

    #endregion

    #region Items

    private void Editor_WorkflowChanged(object? sender, PropertyChangedEventArgs e)
    {
        Build();
    }

    private void Build()
    {
        if (_workflow is not null)
        {
            CollectionChangedEventManager.RemoveHandler(_workflow.Items, WorkflowItems_CollectionChanged);
        }

        Items.Clear();
        _workflow = Workflow;

        if (_workflow is not null)
        {
            foreach (var item in _workflow.Items.ToArray())
            {
                AddViewModel(item);
            }

            CollectionChangedEventManager.AddHandler(_workflow.Items, WorkflowItems_CollectionChanged);
        }

        RaisePropertyChanged(nameof(Workflow));
        OnSelectionChanged();
    }

    private void AddViewModel(WorkflowItem item)
    {
        // The view model types are looked up in the assembly of the derived editor.
        if (_factory.CreateViewModel(item, GetType().Assembly) is { } viewModel)
        {
            Items.Add(viewModel);
        }
    }

    private void WorkflowItems_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        if (e.Action == NotifyCollectionChangedAction.Reset)
        {
            Build();
            return;
        }

        var selectionChanged = false;

        foreach (var oldItem in e.OldItems?.OfType<WorkflowItem>() ?? [])
        {
            var viewModel = Items.FirstOrDefault(i => i.Model == oldItem);
            if (viewModel is not null)
            {
                selectionChanged |= viewModel.IsSelected;
                Items.Remove(viewModel);
            }
        }

        foreach (var newItem in e.NewItems?.OfType<WorkflowItem>() ?? [])
        {
            AddViewModel(newItem);
        }

        if (selectionChanged)
        {
            OnSelectionChanged();
        }
    }

    #endregion
}
