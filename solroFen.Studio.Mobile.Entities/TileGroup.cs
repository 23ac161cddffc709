/*
 * A mobile view that arranges Tile children in a grid whose column count defaults to 2. Tiles are
 * listed after the view's own items, including its three capabilities, and are the container
 * reported for any Tile.
 */
using System.Collections;
using System.Collections.ObjectModel;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// Represents a UI element that arranges multiple buttons in a two column layout.
/// </summary>
public class TileGroup : MobileView, IHaveChildren
{
    private int _columnCount;

    public TileGroup(Core.Entities.Workflow.Workflow workflow) : base(workflow)
    {
        Tiles = new ObservableCollection<Tile>();

        // Written to the field directly rather than through ColumnCount, so the default bypasses
        // SetPersistentProperty.
        _columnCount = 2;
        Size = new Size(250, 150);

        // Adds and removes of tiles go to the inherited change handler.
        Tiles.CollectionChanged += Items_CollectionChanged;
    }

    public ObservableCollection<Tile> Tiles { get; }

    public override IEnumerable<WorkflowItem> Items => base.Items.Concat(Tiles);

    public override string Icon => "TileGroupIcon";

    public int ColumnCount
    {
        get => _columnCount;
        // Any int is stored; there is no range check.
        set => SetPersistentProperty(ref _columnCount, value);
    }

    public IList GetChildContainer(WorkflowItem item) => item switch
    {
        Tile => Tiles,
        _ => null
    };
}
