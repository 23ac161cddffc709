using System.Collections.Generic;
using System.Windows.Documents;
using solroFen.Studio.Core.WorkflowEditor;
using solroFen.Studio.Mobile.WorkflowEditor.Ports;

namespace solroFen.Studio.Mobile.WorkflowEditor.Base
{
  /// <summary>
  /// Visual of a child item inside a top-level item, such as a section, tile or case. It is not
  /// resized on its own; while selected, a child that can start a control edge shows a port beside
  /// it.
  /// </summary>
  public class MobileWorkflowItemChildControl : SelectableWorkflowControl
  {
    public override bool CanResize => false;

    protected override List<Adorner> CreateAdorners()
    {
      var adorners = base.CreateAdorners();

      if (DataContext is IMobileWorkflowItemViewModel { IsEdgeSource: true })
      {
        adorners.Add(new ControlPortAdorner(this));
      }

      return adorners;
    }
  }
}
