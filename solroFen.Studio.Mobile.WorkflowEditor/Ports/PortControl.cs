using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Mobile.WorkflowEditor.Base;

namespace solroFen.Studio.Mobile.WorkflowEditor.Ports
{
  /// <summary>
  /// Visual of a port. A click adds an edge of default length, a drag past the system threshold
  /// adds an edge whose free end follows the mouse. After layout the control tells its view model
  /// where edges attach, relative to the root item's control.
  /// </summary>
  public abstract class PortControl : Control
  {
    private Point? _dragStart;
    private bool _isDragging;

    protected PortControl()
    {
      LayoutUpdated += PortControl_LayoutUpdated;
    }

    protected abstract void CreateEdge();

    protected abstract void CreateEdgeFromMousePosition(Point end);

    protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
    {
      base.OnMouseLeftButtonDown(e);
      _dragStart = e.GetPosition(this);
      CaptureMouse();
      e.Handled = true;
    }

    protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
    {
      base.OnMouseLeftButtonUp(e);
      ReleaseMouseCapture();

      // A release after a drag has already produced its edge.
      if (_dragStart != null && !_isDragging)
      {
        CreateEdge();
      }

      _dragStart = null;
      _isDragging = false;
      e.Handled = true;
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
      base.OnMouseMove(e);

      if (_dragStart == null || _isDragging)
        return;

      var position = e.GetPosition(this);
      var diff = position - _dragStart.Value;
      if (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance ||
          Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)
      {
        _isDragging = true;
        ReleaseMouseCapture();
        CreateEdgeFromMousePosition(new Point(diff.X, diff.Y));
        e.Handled = true;
      }
    }

    private void PortControl_LayoutUpdated(object sender, EventArgs e)
    {
      if (DataContext is not PortViewModel port || !IsVisible)
        return;

      var root = this.FindAncestor<MobileWorkflowItemControl>();
      if (root == null)
        return;

      var middle = ActualHeight / 2;
      var left = TranslatePoint(new Point(0, middle), root);
      var right = TranslatePoint(new Point(ActualWidth, middle), root);

      if (port.Left == left && port.Right == right)
        return;

      port.Left = left;
      port.Right = right;

      // Edges attached to the port follow it to its laid-out place.
      (port.Item.Editor as MobileWorkflowEditorViewModel)?.UpdateEdges();
    }
  }
}
