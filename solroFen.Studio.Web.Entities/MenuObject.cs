using System.Collections.Specialized;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Web.Entities;

/// <summary>
/// Base for everything inside a menu. It tracks parent and menu and relays the change observer to
/// child items.
/// </summary>
public abstract class MenuObject : EditorEntity, ICloneable
{
    private Menu _menu;
    private MenuObject _parent;

    protected MenuObject(Menu menu) => _menu = menu;

    public abstract object Clone();

    public Menu Menu
    {
        get => _menu;
        set => SetProperty(ref _menu, value);
    }

    public MenuObject Parent
    {
        get => _parent;
        set
        {
            // A non-null parent pulls in its menu; null leaves Menu as it was.
            if (SetProperty(ref _parent, value) && _parent != null)
                Menu = _parent.Menu;
        }
    }

    /// <summary>
    /// Requires Menu to be set.
    /// </summary>
    public override FileAsset File => Menu.File;

    public virtual IEnumerable<MenuObject> Items => [];

    public IEnumerable<MenuObject> AllItems => Items.Flatten(i => i.Items);

    /// <summary>
    /// Shared handler for child collections. It detaches old items still reporting here, then
    /// attaches and reparents new ones.
    /// </summary>
    protected void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        foreach (var item in e.OldItems?.OfType<MenuObject>() ?? [])
        {
            if (item.ChangeObserver == ChangeObserver)
                item.ChangeObserver = null;
        }

        foreach (var item in e.NewItems?.OfType<MenuObject>() ?? [])
        {
            item.ChangeObserver = ChangeObserver;
            item.Parent = this;
        }

        // Reset supplies no items, so everything in Items is rewired.
        if (e.Action == NotifyCollectionChangedAction.Reset)
            Items.ToList().ForEach(i => i.ChangeObserver = ChangeObserver);

        ChangeObserver?.ChangesOccurred(this);
    }

    protected override void OnChangeObserverSet()
    {
        base.OnChangeObserverSet();
        Items.ToList().ForEach(i => i.ChangeObserver = ChangeObserver);
    }
}
