using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.WorkflowEditor.Base;
using solroFen.Studio.Mobile.WorkflowEditor.Properties;
using solroFen.Studio.Mobile.WorkflowEditor.Views;

namespace solroFen.Studio.Mobile.WorkflowEditor.Nodes
{
  /// <summary>
  /// A cell of a grid; it leads through a control edge to the view shown in the cell.
  /// </summary>
  public class CellViewModel : MobileWorkflowItemViewModel<Cell>
  {
    public CellViewModel(MobileWorkflowEditorViewModel editor, Cell model, GridViewModel grid) : base(editor, model)
    {
    }

    public override string TypeName => Translations.Cell;

    public override bool IsEdgeTarget => false;
  }
}
