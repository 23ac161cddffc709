/*
 * Port control for control ports that delegates edge creation to its ControlPortViewModel. For a
 * drag it opens an undo group, creates an edge toward the mouse point, then, once the dispatcher
 * has processed higher-priority work, finds the edge's adorner and starts dragging the handle that
 * is not attached to the port.
 */
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Mobile.WorkflowEditor.Base;
using solroFen.Studio.Mobile.WorkflowEditor.Edges;
using solroFen.Studio.Mobile.WorkflowEditor.Nodes;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Documents;

namespace solroFen.Studio.Mobile.WorkflowEditor.Ports
{
    public class ControlPortControl : PortControl
    {
        protected override void CreateEdge()
        {
            if (DataContext is not ControlPortViewModel port)
                return;

            port.CreateEdge();
        }

        protected override void CreateEdgeFromMousePosition(Point end)
        {
            if (DataContext is not ControlPortViewModel port)
                return;

            if (port.Item.Root is not IMobileRootWorkflowItemViewModel rootItem)
                return;

            // Decides which handle is dragged later: an input port gets an incoming edge whose
            // start is free, an output gets an outgoing edge whose end is free.
            var isInput = rootItem.Inputs.Contains(port);

            // Opened before the edge is created, so the creation falls inside the group.
            port.Item.Editor.Workflow.UndoManager.StartGroup();
            var edge = port.CreateEdgeFromMousePosition(end);
            if (edge != null)
            {
                PrepareForDragging(edge, isInput);
            }
        }

        private void PrepareForDragging(ControlEdgeViewModel edge, bool isInput)
        {
            Dispatcher.Invoke(() =>
            {
                var editor = this.FindAncestor<Core.WorkflowEditor.WorkflowEditor>();
                if (editor == null)
                    return;

                var control = editor.FindVisualChildren<ControlEdgeControl>()
                    .FirstOrDefault(t => t.DataContext == edge);

                if (control != null)
                {
                    // Only the first ControlEdgeAdorner on the edge control is used; if none is
                    // found, no dragging starts.
                    var adorner = AdornerLayer.GetAdornerLayer(control).GetAdorners(control)?.OfType<ControlEdgeAdorner>()
                        .FirstOrDefault();
                    if (isInput)
                    {
                        if (adorner != null)
                            adorner.Start.StartDragging(true);
                    }
                    else
                    {
                        adorner?.End.StartDragging(true);
                    }
                }
                
            }, System.Windows.Threading.DispatcherPriority.Background); // Executes after layout for sure
        }
    }
}
