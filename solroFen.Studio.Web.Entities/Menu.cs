/*
 * Models a menu document loaded from a file asset. Its name starts as the file name without its
 * extension. The top-level items are observable, and AllItems walks down through each item's
 * Children. When the list changes, each new item gets the menu's change observer and a
 * back-reference to the menu, and the observer is then notified. Setting the menu's own observer
 * passes it on to the top-level items.
 */
using System.Collections.ObjectModel;
using System.Linq;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Web.Entities
{
  public class Menu : EditorEntity
  {
    private string _name = string.Empty;
    public ObservableCollection<MenuItem> Items { get; } = [];

    public Menu(FileAsset file)
    {
      File = file;
      Name = file.NameWithoutExtension;
      Items.CollectionChanged += Items_CollectionChanged;
    }
    public override FileAsset File { get; }
    public override string Icon => "MenuIcon";

    public override string Name
    {
      get => _name;
      set => SetProperty(ref _name, value);
    }

    /// <summary>
    /// Flattens recursively through Children, so nested items at any depth are included.
    /// </summary>
    public IEnumerable<MenuItem> AllItems => Items.Flatten(i => i.Children);

    private void Items_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
      // A removed item is detached only if it still uses this menu's observer, so an item already
      // attached elsewhere keeps its observer.
      foreach (MenuObject oldPo in e.OldItems?.OfType<MenuObject>() ?? [])
        if (oldPo.ChangeObserver == ChangeObserver)
          oldPo.ChangeObserver = null;

      foreach (MenuObject newPo in e.NewItems?.OfType<MenuObject>() ?? [])
      {
        newPo.ChangeObserver = ChangeObserver;
        // New items are re-pointed to this menu, so an item moved in from another menu reports
        // here.
        newPo.Menu = this;
      }

      // A Reset event lists no items, so the observer is reassigned to everything still in the
      // collection.
      if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset) // the items collection was cleared
      {
        Items.ToList().ForEach(i => i.ChangeObserver = ChangeObserver);
      }

      ChangeObserver?.ChangesOccurred(this);
    }

    protected override void OnChangeObserverSet()
    {
      base.OnChangeObserverSet();
      // Only the top-level Items are updated here.
      Items.ToList().ForEach(i => i.ChangeObserver = ChangeObserver);
    }
  }
}
