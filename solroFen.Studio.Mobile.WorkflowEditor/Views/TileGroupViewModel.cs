/*
 * Tile group view model. It mirrors the model's tiles and lists them after the view's own items
 * and output items. It exposes the column count as a property that reads the model and writes
 * through the tile group manager. Tile creation goes through the manager as well and can be
 * reached from the context menu; the new view model is looked up afterwards.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Menus;
using solroFen.Studio.Core.WorkflowEditor;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.WorkflowEditor.Base;
using solroFen.Studio.Mobile.WorkflowEditor.Nodes;
using solroFen.Studio.Mobile.WorkflowEditor.Properties;

namespace solroFen.Studio.Mobile.WorkflowEditor.Views
{
  /// <summary>
  /// A view of tiles in columns; each tile leads on through a control edge.
  /// </summary>
  public class TileGroupViewModel : MobileViewViewModel<TileGroup>
  {
    private readonly ITileGroupManager _manager;

    public TileGroupViewModel(MobileWorkflowEditorViewModel editor, TileGroup model, IMobileViewManager baseManager, ITileGroupManager manager) : base(editor, model, baseManager)
    {
      _manager = manager;
      Tiles = new ChildViewModelCollection<Tile, TileViewModel>(editor, this, model.Tiles, ResetControlOutputs);
    }

    public ChildViewModelCollection<Tile, TileViewModel> Tiles { get; }

    public override string TypeName => Translations.TileGroup;

    public int ColumnCount
    {
      get => Model.ColumnCount;
      // The setter raises no change itself. The notification comes from Model_PropertyChanged once
      // the model has changed, so if the model value does not change, nothing is reported.
      set => _manager.SetColumnCount(Model, value);
    }

    public override IEnumerable<IWorkflowItemViewModel> Items => base.Items.Concat(Tiles);

    public override IEnumerable<IMobileWorkflowItemViewModel> OutputItems => base.OutputItems.Concat(Tiles);

    /// <summary>
    /// The manager adds the tile to the model, whose change creates its view model.
    /// </summary>
    internal TileViewModel CreateTile()
    {
      var tile = _manager.CreateTile(Model);
      // Null when Tiles holds no view model for the created tile.
      return Tiles.FirstOrDefault(t => t.Model == tile);
    }

    protected override List<PropertyDefinition> BuildPropertiesOverride()
    {
      var properties = base.BuildPropertiesOverride();
      properties.Add(new PropertyDefinition(nameof(ColumnCount), Translations.ColumnCount, Translations.ColumnCountDescription, "ColumnIcon", Translations.Layout, 0, 10));
      return properties;
    }

    protected override List<MenuDefinition> BuildContextMenuInternal()
    {
      var menus = base.BuildContextMenuInternal();
      menus.Add(new MenuDefinition("WorkflowEditor.AddNewTile", Translations.AddTileAccessText, commandId: MobileConstants.Commands.CreateTile, icon: "ButtonIcon", group: "0_General"));
      return menus;
    }

    protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      base.Model_PropertyChanged(sender, e);

      // Forwards the model's ColumnCount change under the same name, which updates bindings to the
      // property and completes the setter's round trip.
      if (e.PropertyName == nameof(Model.ColumnCount))
        RaisePropertyChanged(nameof(ColumnCount));
    }
  }
}
