using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.WorkflowEditor;
using solroFen.Studio.Mobile.WorkflowEditor.Ports;

namespace solroFen.Studio.Mobile.WorkflowEditor.Edges
{
  /// <summary>
  /// Finds the ports under the ends of an edge that is being dragged: control outputs under its
  /// start, control inputs under its end.
  /// </summary>
  public class ControlEdgeHitTester
  {
    private readonly UIElement _adornedElement;

    public ControlEdgeHitTester(UIElement adornedElement)
    {
      _adornedElement = adornedElement;
    }

    public IEnumerable<IEdgeHitTestTarget> HitTestStartPoint(ControlEdgeViewModel edge)
    {
      return HitTest(new Point(edge.Position.X + edge.Start.X, edge.Position.Y + edge.Start.Y))
        .Where(t => t is ControlPortViewModel { IsInput: false, IsOccupied: false });
    }

    public IEnumerable<IEdgeHitTestTarget> HitTestEndPoint(ControlEdgeViewModel edge)
    {
      return HitTest(new Point(edge.Position.X + edge.End.X, edge.Position.Y + edge.End.Y))
        .Where(t => t is ControlPortViewModel { IsInput: true });
    }

    /// <summary>
    /// The targets under a point in workflow coordinates, topmost first, without the edge itself.
    /// </summary>
    public IEnumerable<IEdgeHitTestTarget> HitTest(Point point)
    {
      var editor = _adornedElement.FindAncestor<Core.WorkflowEditor.WorkflowEditor>();
      if (editor?.Content == null)
        return [];

      // Items sit on the canvas at their workflow position less the editor's item offset.
      var canvasPoint = new Point(point.X - editor.ItemOffset.X, point.Y - editor.ItemOffset.Y);
      var self = (_adornedElement as FrameworkElement)?.DataContext;
      var targets = new List<IEdgeHitTestTarget>();

      VisualTreeHelper.HitTest(editor.Content, null, result =>
      {
        for (var element = result.VisualHit; element != null && element != editor.Content; element = VisualTreeHelper.GetParent(element))
        {
          if (element is FrameworkElement { DataContext: IEdgeHitTestTarget target } && target != self)
          {
            if (!targets.Contains(target))
              targets.Add(target);
            break;
          }
        }

        return HitTestResultBehavior.Continue;
      }, new PointHitTestParameters(canvasPoint));

      return targets;
    }
  }
}
