/*
 * Models the action behind a menu entry. It holds a type (default Route), an endpoint, route,
 * action and display modes, an address, a class formula, filters and default values. Filters use
 * the shared Items_CollectionChanged handler and appear in Items. Default values have their own
 * handler, which keeps their ChangeObserver in step with the action's and reports each change.
 * OnChangeObserverSet pushes a newly set observer to the default values. Clone gives the copy its
 * own cloned filters and default values.
 */
using System.Collections.ObjectModel;
using System.Linq;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Web.Entities.Interfaces;

namespace solroFen.Studio.Web.Entities
{
  public class MenuAction : MenuObject, IRouteOwner
  {
    private Endpoint _endpoint;
    private RouteMode _routeMode;
    private ActionMode _actionMode;
    private string _address = string.Empty;
    private string _classFormula = string.Empty;
    private DisplayMode _displayMode;
    /// <summary>
    /// New actions start as routes unless Type is changed.
    /// </summary>
    private ActionType _type = ActionType.Route;

    public ObservableCollection<DefaultValue> DefaultValues { get; } = [];
    public ObservableCollection<MenuFilter> Filters { get; } = [];
    public MenuAction(Menu menu)
      : base(menu)
    {
      Filters.CollectionChanged += Items_CollectionChanged;
      // Default values use a separate handler and, unlike filters, are not listed in Items.
      DefaultValues.CollectionChanged += DefaultValues_CollectionChanged;
    }

    public override string Icon => "ActionIcon";

    public ActionType Type
    {
      get => _type;
      set => SetPersistentProperty(ref _type, value);
    }

    public Endpoint Endpoint
    {
      get => _endpoint;
      set => SetPersistentProperty(ref _endpoint, value);
    }

    public RouteMode RouteMode
    {
      get => _routeMode;
      set => SetPersistentProperty(ref _routeMode, value);
    }

    public ActionMode ActionMode
    {
      get => _actionMode;
      set => SetPersistentProperty(ref _actionMode, value);
    }

    public string Address
    {
      get => _address;
      set => SetPersistentProperty(ref _address, value);
    }

    public string ClassFormula
    {
      get => _classFormula;
      set => SetPersistentProperty(ref _classFormula, value);
    }

    public DisplayMode DisplayMode
    {
      get => _displayMode;
      set => SetPersistentProperty(ref _displayMode, value);
    }
    /// <summary>
    /// Base children come first, then the filters in list order.
    /// </summary>
    public override IEnumerable<MenuObject> Items => base.Items.Concat(Filters);

    public override object Clone()
    {
      // The listed properties are copied, and the copy gets its own filters and default values.
      MenuAction action = new(Menu)
      {
        Name = Name,
        Type = Type,
        Endpoint = Endpoint,
        RouteMode = RouteMode,
        ActionMode = ActionMode,
        Address = Address,
        ClassFormula = ClassFormula,
        DisplayMode = DisplayMode,
      };

      // Each cloned filter is added through the copy's Filters, so the copy's handler attaches it.
      Filters.ToList().ForEach(f => action.Filters.Add((MenuFilter)f.Clone()));
      // The cast requires DefaultValue.Clone to return a DefaultValue; any other type throws
      // InvalidCastException.
      DefaultValues.ToList().ForEach(d => action.DefaultValues.Add((DefaultValue)d.Clone()));

      return action;
    }

    /// <summary>
    /// Follows the same pattern as Menu's item handler: detach removed items, attach new ones,
    /// resync on Reset, then notify. It does not set any back-reference to the menu.
    /// </summary>
    private void DefaultValues_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
      foreach (DefaultValue oldPo in e.OldItems?.OfType<DefaultValue>() ?? [])
      {
        // Only values still using this action's observer are detached, so a value already attached
        // elsewhere is left alone.
        if (oldPo.ChangeObserver == ChangeObserver)
          oldPo.ChangeObserver = null;
      }

      foreach (DefaultValue newPo in e.NewItems?.OfType<DefaultValue>() ?? [])
      {
        newPo.ChangeObserver = ChangeObserver;
      }

      if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset) // the items collection was cleared
      {
        // A Reset event lists no items, so every remaining default value gets the current observer
        // again.
        DefaultValues.ToList().ForEach(d => d.ChangeObserver = ChangeObserver);
      }
      // Runs for every change, including Reset; nothing is sent if no observer is set yet.
      ChangeObserver?.ChangesOccurred(this);
    }

    protected override void OnChangeObserverSet()
    {
      base.OnChangeObserverSet();
      // Filters are not touched here.
      DefaultValues.ToList().ForEach(d => d.ChangeObserver = ChangeObserver);
    }
  }
}
