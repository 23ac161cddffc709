/*
 * Local class that can be bound to a remote class, taking its name, and that owns a list of local
 * attributes. Each list change passes the class's change observer to added attributes, detaches it
 * from removed ones and then reports the class as changed.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Entities.Classes;

public class LocalClass : LocalObject
{
    private RemoteClass? _remoteClass;

    public ObservableCollection<LocalAttribute> Attributes { get; set; } = [];

    public LocalClass(Solution solution)
    {
        Solution = solution;

        Attributes.CollectionChanged += Attributes_CollectionChanged;
    }

    public override string Icon => "ClassIcon";

    public RemoteClass? RemoteClass
    {
        get => _remoteClass;
        set
        {
            // The name is copied only when the binding changes to a non-null class.
            if (SetPersistentProperty(ref _remoteClass, value) && _remoteClass is not null)
            {
                Name = _remoteClass.Name;
            }
        }
    }

    public string? RemoteClassPrintName => RemoteClass?.PrintName;

    public Solution Solution { get; }

    private void Attributes_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        foreach (var oldItem in e.OldItems?.OfType<LocalAttribute>() ?? [])
        {
            // Detach only if it still holds this class's observer.
            if (oldItem.ChangeObserver == ChangeObserver)
            {
                oldItem.ChangeObserver = null;
            }
        }

        foreach (var newItem in e.NewItems?.OfType<LocalAttribute>() ?? [])
        {
            newItem.ChangeObserver = ChangeObserver;
        }

        // A Reset event lists no items, so every attribute still present gets the observer again.
        if (e.Action == NotifyCollectionChangedAction.Reset)
        {
            Attributes.ToList().ForEach(i =>
            {
                i.ChangeObserver = ChangeObserver;
            });
        }

        ChangeObserver?.ChangesOccurred(this);
    }
}
