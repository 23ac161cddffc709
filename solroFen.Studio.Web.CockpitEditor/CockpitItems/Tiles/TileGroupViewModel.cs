using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Web.CockpitEditor.CockpitItems.Widgets;
using solroFen.Studio.Web.CockpitEditor.Resources;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.CockpitEditor.CockpitItems.Tiles;

/// <summary>
/// Keeps Tiles as a one-to-one mirror of TileGroup.Tiles in the same order. All edits go to the
/// model, and the mirror follows through TileGroup_TilesChanged.
/// </summary>
public class TileGroupViewModel : WidgetViewModel
{
    private readonly ICockpitItemManager _itemManager;

    public TileGroupViewModel(CockpitEditorViewModel editor, TileGroup tileGroup, ICockpitItemManager itemManager)
        : base(editor, tileGroup)
    {
        TileGroup = tileGroup;
        _itemManager = itemManager;

        CollectionChangedEventManager.AddHandler(TileGroup.Tiles, TileGroup_TilesChanged);
        BuildTiles();
    }

    public TileGroup TileGroup { get; }

    public override string TypeName => Translations.TileGroup;

    public override string Icon => "TileGroupIcon";

    public ObservableCollection<TileViewModel> Tiles { get; } = [];

    /// <summary>
    /// Tiles are listed after the base items.
    /// </summary>
    public override IEnumerable<CockpitItemViewModel> Items => base.Items.Concat(Tiles);

    private void BuildTiles()
    {
        Tiles.Clear();
        foreach (var tile in TileGroup.Tiles)
        {
            BuildTile(tile);
        }
    }

    /// <summary>
    /// A null index appends; otherwise the view model goes to the model's position.
    /// </summary>
    private void BuildTile(Tile tile, int? index = null)
    {
        Tiles.Insert(index ?? Tiles.Count, Editor.Factory.CreateTile(tile));
    }

    private void TileGroup_TilesChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        if (e.Action == NotifyCollectionChangedAction.Reset)
        {
            BuildTiles();
            return;
        }

        if (e.Action == NotifyCollectionChangedAction.Move)
        {
            Tiles.Move(e.OldStartingIndex, e.NewStartingIndex);
            return;
        }

        foreach (var tile in e.OldItems?.OfType<Tile>() ?? [])
        {
            var viewModel = Tiles.FirstOrDefault(t => t.Tile == tile);
            if (viewModel != null)
            {
                Tiles.Remove(viewModel);
            }
        }

        foreach (var tile in e.NewItems?.OfType<Tile>() ?? [])
        {
            BuildTile(tile, e.NewStartingIndex);
        }
    }

    protected override List<PropertyDefinition> BuildPropertiesInternal()
    {
        var list = base.BuildPropertiesInternal();

        list.Add(new ListPropertyDefinition(nameof(Tiles), Translations.Tiles, Translations.TilesDescription, MoveTile, CreateAndSelectTile, RemoveTile, "ButtonIcon", Translations.General)
        {
            Items = [new(nameof(TileViewModel.Title), Translations.Title, Translations.Title)],
            IsVertical = true
        });

        return list;
    }

    /// <summary>
    /// The manager adds the tile to the model, and the change handler has already built its view
    /// model, which is looked up here; null if none matches.
    /// </summary>
    internal TileViewModel? CreateTile()
    {
        var tile = _itemManager.CreateTile(TileGroup);
        return Tiles.FirstOrDefault(t => t.Tile == tile);
    }

    private void CreateAndSelectTile()
    {
        var tile = CreateTile();
        if (tile != null)
        {
            Editor.Select(tile);
        }
    }

    private void MoveTile(int oldIndex, int newIndex)
    {
        TileGroup.Tiles.Move(oldIndex, newIndex);
    }

    private void RemoveTile(object tile)
    {
        if (tile is TileViewModel viewModel)
        {
            _itemManager.Remove(TileGroup.Cockpit, viewModel.Tile);
        }
    }
}
