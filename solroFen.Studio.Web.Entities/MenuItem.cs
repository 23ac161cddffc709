/*
 * Models one entry of a menu. It has an icon, user roles, nested child items and one MenuAction.
 * The constructor creates that action with Parent set to the item, and Endpoint, RouteMode,
 * DefaultValues and Filters read straight through to it. Children use the shared
 * Items_CollectionChanged handler and appear in Items. User roles have their own handler, which
 * keeps their ChangeObserver in step. Setting the item's observer passes it to the action and the
 * roles.
 */
using System.Collections.ObjectModel;
using System.Linq;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Web.Entities.Interfaces;

namespace solroFen.Studio.Web.Entities
{
  public class MenuItem : MenuObject, IRouteOwner
  {
    private FontAwesomeIcon _menuIcon;
    private MenuAction _action;
    public ObservableCollection<UserRole> UserRoles { get; } = [];
    public ObservableCollection<MenuItem> Children { get; } = [];

    public MenuItem(Menu menu)
      : base(menu)
    {
      // Each item starts with its own action, so the pass-through properties never see a null
      // Action unless one is assigned later.
      _action = new MenuAction(menu) { Parent = this };

      Children.CollectionChanged += Items_CollectionChanged;
      UserRoles.CollectionChanged += UserRoles_CollectionChanged;
    }

    public override string Icon => "MenuItemIcon";
    public FontAwesomeIcon MenuIcon
    {
      get => _menuIcon;
      set => SetPersistentProperty(ref _menuIcon, value);
    }

    public MenuAction Action
    {
      get => _action;
      set
      {
        // Action must not be set to null: whenever the value changes, the new action is given this
        // item's observer.
        if (SetPersistentProperty(ref _action, value))
          value.ChangeObserver = ChangeObserver;
      }
    }


    public override IEnumerable<MenuObject> Items => base.Items.Concat(Children);
    /// <summary>
    /// These read-throughs show the action's current values, so replacing Action changes what they
    /// return.
    /// </summary>
    public Endpoint Endpoint => Action.Endpoint;
    public RouteMode RouteMode => Action.RouteMode;
    public ObservableCollection<DefaultValue> DefaultValues => Action.DefaultValues;
    public IEnumerable<MenuFilter> Filters => Action.Filters;

    protected override void OnChangeObserverSet()
    {
      base.OnChangeObserverSet();
      Action.ChangeObserver = ChangeObserver;
      UserRoles.ToList().ForEach(u => u.ChangeObserver = ChangeObserver);
    }

    public override object Clone()
    {
      // The copy gets Name, MenuIcon and a clone of the action, so the two items never share an
      // action.
      MenuItem item = new(Menu)
      {
        Name = Name, MenuIcon = MenuIcon, Action = (MenuAction)Action.Clone(),
      };

      return item;
    }

    /// <summary>
    /// Removed roles are detached only if they still use this item's observer. New roles get the
    /// observer, Reset reattaches every remaining role, and the observer is then notified.
    /// </summary>
    private void UserRoles_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
      foreach (UserRole oldPo in e.OldItems?.OfType<UserRole>() ?? [])
      {
        if (oldPo.ChangeObserver == ChangeObserver)
          oldPo.ChangeObserver = null;
      }

      foreach (UserRole newPo in e.NewItems?.OfType<UserRole>() ?? [])
      {
        newPo.ChangeObserver = ChangeObserver;
      }

      if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset) // the items collection was cleared
      {
        UserRoles.ToList().ForEach(i => i.ChangeObserver = ChangeObserver);
      }

      ChangeObserver?.ChangesOccurred(this);
    }
  }
}
