using System.Collections.ObjectModel;

namespace solroFen.Studio.Web.Entities;

/// <summary>
/// Widget that holds a row of tiles.
/// </summary>
public class TileGroup : Widget
{
    public TileGroup(Cockpit cockpit) : base(cockpit)
    {
        Tiles.CollectionChanged += Items_CollectionChanged;
    }

    public override string Icon => "TileGroupIcon";

    public ObservableCollection<Tile> Tiles { get; } = [];

    public override IEnumerable<CockpitItem> Items => base.Items.Concat(Tiles);

    /// <summary>
    /// The tiles are cloned one by one into the copy, so it owns its own tiles.
    /// </summary>
    public override object Clone()
    {
        var clone = new TileGroup(Cockpit)
        {
            Name = Name,
            Width = Width
        };

        Tiles.ToList().ForEach(t => clone.Tiles.Add((Tile)t.Clone()));

        return clone;
    }
}
