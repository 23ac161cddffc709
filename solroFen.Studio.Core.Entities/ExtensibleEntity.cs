/*
 * Entity carrying a collection of custom properties that share its change observer. Each property
 * is pointed at the entity's observer when the observer is set and when properties are added or
 * the collection is reset. Every collection change is reported to that observer.
 */
using solroFen.Studio.Core.Contract;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace solroFen.Studio.Core.Entities;

public abstract class ExtensibleEntity : Entity
{
    public ObservableCollection<CustomProperty> CustomProperties { get; } = new();
    public ExtensibleEntity()
    {
        CustomProperties.CollectionChanged += CustomProperties_CollectionChanged;
    }

    protected override void OnChangeObserverSet()
    {
        base.OnChangeObserverSet();
        CustomProperties.ToList().ForEach(cp => cp.ChangeObserver = ChangeObserver);
    }

    private void CustomProperties_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        foreach (var cp in e.NewItems?.OfType<CustomProperty>() ?? [])
            cp.ChangeObserver = ChangeObserver;
        foreach (var cp in e.OldItems?.OfType<CustomProperty>() ?? [])
        {
            // A removed property is detached only if it still points at this entity's observer.
            if (cp.ChangeObserver == ChangeObserver) cp.ChangeObserver = null;
        }

        if (e.Action == NotifyCollectionChangedAction.Reset)
            CustomProperties.ToList().ForEach(cp => cp.ChangeObserver = ChangeObserver);

        ChangeObserver?.ChangesOccurred(this);
    }
}
