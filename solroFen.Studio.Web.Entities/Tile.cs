using System.Collections.ObjectModel;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Web.Entities.Interfaces;

namespace solroFen.Studio.Web.Entities;

/// <summary>
/// Tile of a tile group that owns its own CockpitAction. Route data is read through that action.
/// </summary>
public class Tile : CockpitItem, IRouteOwner, ICockpitActivator
{
    private readonly TileGroup _tileGroup;
    private FontAwesomeIcon _tileIcon;
    private Color _iconColor = new();
    /// <summary>
    /// New tiles take 1 column.
    /// </summary>
    private int _width = 1;
    private CockpitAction _action;

    public Tile(TileGroup tileGroup) : base(tileGroup.Cockpit)
    {
        _tileGroup = tileGroup;
        // Created eagerly so Action, Endpoint, RouteMode and DefaultValues are usable from the
        // start.
        _action = new CockpitAction(tileGroup.Cockpit) { Parent = this };
    }

    public override string Icon => "ButtonIcon";

    public FontAwesomeIcon TileIcon
    {
        get => _tileIcon;
        set => SetPersistentProperty(ref _tileIcon, value);
    }

    public Color IconColor
    {
        get => _iconColor;
        set => SetPersistentProperty(ref _iconColor, value);
    }

    public int Width
    {
        get => _width;
        set => SetPersistentProperty(ref _width, value);
    }

    public CockpitAction Action
    {
        get => _action;
        set
        {
            // Observer and parent are rewired only when a different action is assigned.
            if (SetPersistentProperty(ref _action, value))
            {
                value.ChangeObserver = ChangeObserver;
                value.Parent = this;
            }
        }
    }

    /// <summary>
    /// These forward to the current Action, so swapping Action changes what they return.
    /// </summary>
    public Endpoint Endpoint => Action.Endpoint;

    public RouteMode RouteMode => Action.RouteMode;

    public ObservableCollection<DefaultValue> DefaultValues => Action.DefaultValues;

    protected override void OnChangeObserverSet()
    {
        base.OnChangeObserverSet();
        // The action is not part of Items, so the base pass does not reach it.
        Action.ChangeObserver = ChangeObserver;
    }

    /// <summary>
    /// The clone keeps the same tile group and gets a cloned action and its own icon color. It is
    /// not added to any group's Tiles.
    /// </summary>
    public override object Clone()
    {
        return new Tile(_tileGroup)
        {
            Name = Name,
            TileIcon = TileIcon,
            IconColor = new Color { Value = IconColor.Value },
            Width = Width,
            Action = (CockpitAction)Action.Clone()
        };
    }
}
