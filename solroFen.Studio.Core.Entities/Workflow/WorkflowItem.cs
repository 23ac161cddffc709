using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Entities.SolutionItems;
using System.Collections;
using System.Collections.Specialized;

namespace solroFen.Studio.Core.Entities.Workflow;

/// <summary>
/// An item of a workflow diagram. Nested items name their container in Parent; items at the top
/// of the diagram have no parent.
/// </summary>
public abstract class WorkflowItem : EditorEntity, IWorkflowItem
{
    private Workflow _workflow;
    private WorkflowItem? _parent;
    private Point _position;
    private Size _size;

    protected WorkflowItem(Workflow workflow)
    {
        _workflow = workflow;
    }

    /// <summary>
    /// The workflow the item belongs to; the workflow sets it when the item joins its items.
    /// </summary>
    public Workflow Workflow
    {
        get => _workflow;
        set => SetProperty(ref _workflow, value);
    }

    public override FileAsset File => Workflow.File;

    /// <summary>
    /// The containing item, or null for an item at the top of the diagram.
    /// </summary>
    public WorkflowItem? Parent
    {
        get => _parent;
        set => SetProperty(ref _parent, value);
    }

    /// <summary>
    /// The topmost container of the item (the item itself when it has no parent).
    /// </summary>
    public WorkflowItem Root => Parent?.Root ?? this;

    /// <summary>
    /// The number of containers above the item; 0 at the top of the diagram.
    /// </summary>
    public int HierarchyLevel => Parent is null ? 0 : Parent.HierarchyLevel + 1;

    public Point Position
    {
        get => _position;
        set => SetPersistentProperty(ref _position, value);
    }

    public Size Size
    {
        get => _size;
        set => SetPersistentProperty(ref _size, value);
    }

    /// <summary>
    /// The scope within which the item's name must be unique.
    /// </summary>
    public virtual NamingScope NamingScope => NamingScope.Local;

    /// <summary>
    /// The direct children; none by default.
    /// </summary>
    public virtual IEnumerable<WorkflowItem> Items => [];

    /// <summary>
    /// All descendants, depth first.
    /// </summary>
    public IEnumerable<WorkflowItem> AllItems => Items.Flatten(item => item.Items);

    /// <summary>
    /// The edges of the workflow that end at this item.
    /// </summary>
    public IEnumerable<IEdge> IncomingEdges => Workflow.AllItems.OfType<IEdge>().Where(edge => edge.EndItem == this);

    /// <summary>
    /// The edges of the workflow that start at this item.
    /// </summary>
    public IEnumerable<IEdge> OutgoingEdges => Workflow.AllItems.OfType<IEdge>().Where(edge => edge.StartItem == this);

    /// <summary>
    /// The items at the start of the incoming edges.
    /// </summary>
    public IEnumerable<WorkflowItem> IncomingItems => IncomingEdges.Select(edge => edge.StartItem).Where(item => item is not null);

    /// <summary>
    /// Passes a newly set observer on to the children in Items; children kept outside Items are
    /// passed it by their owner.
    /// </summary>
    protected override void OnChangeObserverSet()
    {
        base.OnChangeObserverSet();
        Items.ToList().ForEach(i => i.ChangeObserver = ChangeObserver);
    }

    /// <summary>
    /// Handler for the child lists of derived items: an added child gets this item as Parent and
    /// its change observer, a removed one loses the observer while it is still this item's. Any
    /// change of a list counts as a change to this item.
    /// </summary>
    protected void Items_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        foreach (var i in e.OldItems?.OfType<WorkflowItem>() ?? [])
        {
            if (i.ChangeObserver == ChangeObserver) i.ChangeObserver = null;
        }

        foreach (var i in e.NewItems?.OfType<WorkflowItem>() ?? [])
        {
            i.Parent = this;
            i.ChangeObserver = ChangeObserver;
        }

        // A Reset carries no item lists, so every item left in the list gets the observer again.
        if (e.Action == NotifyCollectionChangedAction.Reset && sender is IEnumerable list)
            list.OfType<WorkflowItem>().ToList().ForEach(i => i.ChangeObserver = ChangeObserver);

        ChangeObserver?.ChangesOccurred(this);
    }
}
