/*
 * Turns mouse input on a control port's adorner into a new outgoing control edge for the adorned
 * item. A press records the start point; releasing without moving past the system drag distance
 * creates an edge as a click, while moving past it creates an edge aimed at the mouse and hands
 * the edge's end handle over to dragging. Both paths pick the first free control output of the
 * item's root that belongs to this item, and need the DataContext to be an
 * IMobileWorkflowItemViewModel whose Root is an IMobileRootWorkflowItemViewModel.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using solroFen.Studio.Mobile.WorkflowEditor.Base;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Mobile.WorkflowEditor.Edges;
using solroFen.Studio.Mobile.WorkflowEditor.Nodes;

namespace solroFen.Studio.Mobile.WorkflowEditor.Ports
{
    public class ControlPortAdornerControl : Control
    {
        /// <summary>
        /// Press position in this control's coordinates; null means no press is pending, so mouse
        /// moves are ignored.
        /// </summary>
        private Point? _dragStart;
        /// <summary>
        /// Set once the move threshold is crossed, so the edge is created only once per press and
        /// the release does not also create a click edge.
        /// </summary>
        private bool _isDragging;
        private readonly MobileWorkflowItemChildControl _adornedControl;

        public ControlPortAdornerControl(MobileWorkflowItemChildControl adornedElement)
        {
            _adornedControl = adornedElement;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);

            _dragStart = e.GetPosition(this);

            e.Handled = true;
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);

            if (!_isDragging)
            {
                CreateEdge();
            }
                
            // Both fields are reset so the next press starts a fresh click-or-drag decision.
            _dragStart = null;
            _isDragging = false;

            e.Handled = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (_dragStart == null)
                return;

            var pos = e.GetPosition(this);
            var diff = pos - _dragStart.Value;

            if (_isDragging == false)
            {
                // Movement beyond the system minimum drag distance on either axis counts as a
                // drag; smaller jitter leaves the press as a click.
                if (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance ||
                    Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    _isDragging = true;
                    CreateEdgeFromMousePosition(_dragStart.Value, pos);
                    e.Handled = true;
                }
            }
        }

        private void CreateEdge()
        {
            if (DataContext is not IMobileWorkflowItemViewModel item)
                return;

            if (item.Root is not IMobileRootWorkflowItemViewModel root)
                return;

            // Takes the first free control output of the root that belongs to this item, like
            // the drag path below.
            var port = root.Outputs
                .OfType<ControlPortViewModel>()
                .FirstOrDefault(o => o.Item == item && !o.IsOccupied);

            if (port == null)
                return;

            port.CreateEdge();
        }

        private void CreateEdgeFromMousePosition(Point dragStart, Point mouse)
        {
            if (DataContext is not IMobileWorkflowItemViewModel item)
                return;

            if (item.Root is not IMobileRootWorkflowItemViewModel root)
                return;

            var port = root.Outputs
                .OfType<ControlPortViewModel>()
                .FirstOrDefault(o => o.Item == item && !o.IsOccupied);

            if (port == null)
                return;

            var editor = _adornedControl.FindAncestor<Core.WorkflowEditor.WorkflowEditor>();

            if (editor == null)
                return;

            var portControl = editor.FindVisualChildren<ControlPortControl>()
                .FirstOrDefault(t => t.DataContext == port);

            if (portControl == null)
                return;

            // Offset of the mouse from the press point, e.g. a press at (5,5) and mouse at (25,15)
            // give (20,10); it is translated into the port control's coordinates and used as the
            // edge's relative end.
            var local = new Point()
            {
                X = mouse.X - dragStart.X,
                Y = mouse.Y - dragStart.Y,
            };

            var port_local = TranslatePoint(local, portControl);
            
            var edge = port.CreateEdgeFromMousePosition(port_local);
            if (edge != null)
            {
                PrepareForDragging(edge);
            }
        }

        private void PrepareForDragging(ControlEdgeViewModel edge)
        {
            // Invoke at Background priority runs only after pending higher-priority dispatcher
            // work such as layout, which lets the new edge's ControlEdgeControl and its adorner
            // appear in the visual tree before they are searched for.
            Dispatcher.Invoke(() =>
            {
                var editor = _adornedControl.FindAncestor<Core.WorkflowEditor.WorkflowEditor>();
                if (editor == null)
                    return;

                var control = editor.FindVisualChildren<ControlEdgeControl>()
                    .FirstOrDefault(t => t.DataContext == edge);

                if (control != null)
                {
                    var adorner = AdornerLayer.GetAdornerLayer(control).GetAdorners(control)
                        ?.OfType<ControlEdgeAdorner>().FirstOrDefault();

                    adorner?.End.StartDragging(false);
                }
                
            }, System.Windows.Threading.DispatcherPriority.Background); // Executes after layout for sure
        }
    }
}
