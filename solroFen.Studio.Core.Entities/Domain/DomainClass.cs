/*
 * Models a domain class linked to an optional external class, whose name it copies when assigned.
 * It wires attributes added to its Attributes collection to the class's own change observer, and
 * reports every collection change through ChangesOccurred.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.External;
using solroFen.Studio.Core.Entities.SolutionItems;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace solroFen.Studio.Core.Entities.Domain;
/// <summary>
/// Represents the details of a single External Class
/// </summary>
public class DomainClass : DomainItem
{
    private ExternalClass? _externalClass;

    public ObservableCollection<DomainAttribute> Attributes { get; set; } = [];
    public DomainClass(Solution solution)
    {
        Solution = solution;
        Attributes.CollectionChanged += Attributes_CollectionChanged;
    }


    public override string? Icon => "ClassIcon";
    public ExternalClass? ExternalClass
    {
        get => _externalClass;
        set
        {
            // Name is copied only when SetPersistentProperty reports a change and the new value is
            // non-null, so setting null keeps the previous Name.
            if (SetPersistentProperty(ref _externalClass, value))
            {
                if (_externalClass is not null)
                {
                    Name = _externalClass.Name;
                }
            }
        }
    }

    public string? ExternalClassPrintName => ExternalClass?.PrintName;

    public Solution Solution { get; }

    private void Attributes_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        foreach (var item in e.OldItems?.OfType<DomainAttribute>() ?? [])
        {
            // Only unhook a removed attribute if it still shares this class's observer, leaving
            // any other observer untouched.
            if (ReferenceEquals(item.ChangeObserver, ChangeObserver))
            {
                item.ChangeObserver = null;
            }
        }

        foreach (var item in e.NewItems?.OfType<DomainAttribute>() ?? [])
        {
            item.ChangeObserver = ChangeObserver;
        }

        // A Reset event carries no item lists, so the current contents are rewired to the observer
        // directly.
        if (e.Action == NotifyCollectionChangedAction.Reset)
        {
            Attributes.ToList().ForEach(i => i.ChangeObserver = ChangeObserver);
        }

        ChangeObserver?.ChangesOccurred(this);
    }
}
