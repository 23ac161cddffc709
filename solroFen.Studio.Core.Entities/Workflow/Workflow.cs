/*
 * Editable content of one file: a name taken from the file name without its extension, a
 * collection of items and an undo manager. Added items are attached to this workflow and its
 * change observer, and removed ones are detached. Every collection change is reported to the
 * observer, and a newly set observer is passed on to the top-level items. AllItems flattens the
 * tree through each item's own Items.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Undo;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace solroFen.Studio.Core.Entities.Workflow;

public class Workflow : EditorEntity, IHaveChildren
{
    private string _name = string.Empty;

    public ObservableCollection<WorkflowItem> Items { get; } = new();

    public Workflow(FileAsset file)
    {
        File = file;
        Name = file.NameWithoutExtension;
        Items.CollectionChanged += Items_CollectionChanged;
    }

    public UndoManager UndoManager { get; } = new();

    public override FileAsset File { get; }

    public override string Icon => "WorkflowIcon";

    public override string Name
    {
        get { return _name; }
        // The name is stored in this class's own field with SetProperty, not through the base
        // entity's persistent setter.
        set { SetProperty(ref _name, value); }
    }

    public IEnumerable<WorkflowItem> AllItems => Items.Flatten(item => item.Items);

    private void Items_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        // Detach removed items from the change observer
        foreach (var i in e.OldItems?.OfType<WorkflowItem>() ?? [])
        {
            if (i.ChangeObserver == ChangeObserver) i.ChangeObserver = null;
        }

        // Attach added items to the change observer and this workflow
        foreach (var i in e.NewItems?.OfType<WorkflowItem>() ?? [])
        {
            i.ChangeObserver = ChangeObserver;
            i.Workflow = this;
        }

        // Add all exsiting items when action is reset
        if (e.Action == NotifyCollectionChangedAction.Reset)
            Items.ToList().ForEach(i => i.ChangeObserver = ChangeObserver);

        ChangeObserver?.ChangesOccurred(this);
    }


    protected override void OnChangeObserverSet()
    {
        base.OnChangeObserverSet();
        Items.ToList() // Materialize
            .ForEach(i => i.ChangeObserver = ChangeObserver);
    }

    public IList? GetChildContainer(WorkflowItem item)
    {
        // Every item, whatever it is, gets the top-level collection as its container.
        return Items;
    }
}
