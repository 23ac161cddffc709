using solroFen.Studio.Core.WorkflowEditor;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.WorkflowEditor.Base;
using solroFen.Studio.Mobile.WorkflowEditor.Properties;

namespace solroFen.Studio.Mobile.WorkflowEditor.Nodes
{
  /// <summary>
  /// A tile of a tile group or menu; the flow continues from it through a control edge when the
  /// tile is tapped.
  /// </summary>
  public class TileViewModel : MobileWorkflowItemViewModel<Tile>
  {
    public TileViewModel(MobileWorkflowEditorViewModel editor, Tile model, IWorkflowItemViewModel parent) : base(editor, model)
    {
    }

    public override string TypeName => Translations.Tile;

    public override bool IsEdgeTarget => false;
  }
}
