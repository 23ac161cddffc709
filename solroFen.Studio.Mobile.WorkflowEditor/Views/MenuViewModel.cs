/*
 * Presents a menu node in the mobile workflow editor and wraps the model's tiles as child view
 * models. The tiles are added to the base Items and OutputItems, so the editor sees them both as
 * members and as outputs of the node. New tiles are created on the model through the manager, and
 * the context menu offers a command to add one.
 */
using System.Collections.Generic;
using System.Linq;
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
  /// A menu of tiles; each tile leads on through a control edge.
  /// </summary>
  public class MenuViewModel : MobileRootWorkflowItemViewModel<Entities.Menu>
  {
    private readonly IMenuManager _manager;

    public MenuViewModel(MobileWorkflowEditorViewModel editor, Entities.Menu model, IMenuManager manager) : base(editor, model)
    {
      _manager = manager;
      Tiles = new ChildViewModelCollection<Tile, TileViewModel>(editor, this, model.Tiles, ResetControlOutputs);
    }

    public ChildViewModelCollection<Tile, TileViewModel> Tiles { get; }

    public override string TypeName => Translations.Menu;

    public override IEnumerable<IWorkflowItemViewModel> Items => base.Items.Concat(Tiles);

    public override IEnumerable<IMobileWorkflowItemViewModel> OutputItems => base.OutputItems.Concat(Tiles);

    internal TileViewModel CreateTile()
    {
      var tile = _manager.CreateTile(Model);
      // The manager creates the tile on the model, and the matching view model is then looked up
      // by reference; the result is null if no tile view model wraps it.
      return Tiles.FirstOrDefault(t => t.Model == tile);
    }

    protected override List<MenuDefinition> BuildContextMenuInternal()
    {
      var menus = base.BuildContextMenuInternal();
      // The base entries stay first, and the new-tile command is appended to the "0_General"
      // group.
      menus.Add(new MenuDefinition("WorkflowEditor.AddNewTile", Translations.AddTileAccessText, commandId: MobileConstants.Commands.CreateTile, icon: "ButtonIcon", group: "0_General"));
      return menus;
    }
  }
}
