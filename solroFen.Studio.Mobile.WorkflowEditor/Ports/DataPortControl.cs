using System.Linq;
using System.Windows;
using System.Windows.Documents;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Mobile.WorkflowEditor.Edges;

namespace solroFen.Studio.Mobile.WorkflowEditor.Ports
{
  /// <summary>
  /// Port control for data links: an input gets an incoming edge whose start follows the mouse, an
  /// output an outgoing edge whose end follows it.
  /// </summary>
  public class DataPortControl : PortControl
  {
    protected override void CreateEdge()
    {
      if (DataContext is DataPortViewModel port)
        port.CreateEdge();
    }

    protected override void CreateEdgeFromMousePosition(Point end)
    {
      if (DataContext is not DataPortViewModel port)
        return;

      // The creation and the following drag are undone together; the edge's adorner closes the
      // group when the drag ends.
      port.Item.Editor.Workflow.UndoManager.StartGroup();
      var edge = port.CreateEdgeFromMousePosition(end);
      if (edge != null)
      {
        PrepareForDragging(edge, port is DataInputViewModel);
      }
    }

    private void PrepareForDragging(DataEdgeViewModel edge, bool isInput)
    {
      // Background priority lets layout create the edge control and its adorner first.
      Dispatcher.Invoke(() =>
      {
        var editor = this.FindAncestor<Core.WorkflowEditor.WorkflowEditor>();
        var control = editor?.FindVisualChildren<DataEdgeControl>().FirstOrDefault(t => t.DataContext == edge);
        if (control == null)
          return;

        var adorner = AdornerLayer.GetAdornerLayer(control)?.GetAdorners(control)?.OfType<DataEdgeAdorner>().FirstOrDefault();
        if (isInput)
          adorner?.Start.StartDragging(true);
        else
          adorner?.End.StartDragging(true);
      }, System.Windows.Threading.DispatcherPriority.Background);
    }
  }
}
