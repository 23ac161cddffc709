/*
 * Grid view model. It keeps a view model for each cell of the model, adds the cells to the items
 * and output items of the view, and creates new cells through the grid manager, which is also
 * offered as a context menu entry.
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
  /// A view of cells laid out in rows and columns; each cell leads to the view shown in it.
  /// </summary>
  public class GridViewModel : MobileViewViewModel<Entities.Grid>
  {
    private readonly IGridManager _manager;

    public GridViewModel(MobileWorkflowEditorViewModel editor, Entities.Grid model, IMobileViewManager baseManager, IGridManager manager) : base(editor, model, baseManager)
    {
      _manager = manager;
      // The collection is built over model.Cells with this grid as parent and is handed
      // ResetControlOutputs.
      Cells = new ChildViewModelCollection<Cell, CellViewModel>(editor, this, model.Cells, ResetControlOutputs);
    }

    public ChildViewModelCollection<Cell, CellViewModel> Cells { get; }

    public override string TypeName => Translations.Grid;

    public override IEnumerable<IWorkflowItemViewModel> Items => base.Items.Concat(Cells);

    /// <summary>
    /// Cells are listed after the view's own outputs.
    /// </summary>
    public override IEnumerable<IMobileWorkflowItemViewModel> OutputItems => base.OutputItems.Concat(Cells);

    internal CellViewModel CreateCell()
    {
      var cell = _manager.CreateCell(Model);
      // Finds the view model made for the new cell; null if the collection holds none.
      return Cells.FirstOrDefault(c => c.Model == cell);
    }

    protected override List<MenuDefinition> BuildContextMenuInternal()
    {
      var menus = base.BuildContextMenuInternal();
      menus.Add(new MenuDefinition("WorkflowEditor.AddNewCell", Translations.AddCellAccessText, commandId: MobileConstants.Commands.CreateCell, icon: "CellIcon", group: "0_General"));
      return menus;
    }
  }
}
