/*
 * View model for a control-flow port of a mobile workflow item, able to create a control edge
 * attached to it. A port counts as an input when its root's Inputs list contains it; inputs get an
 * incoming edge placed to the left of the port, outputs an outgoing edge starting at the port.
 * Creation goes through the editor's MobileItemManager, then the matching ControlEdgeViewModel is
 * looked up in the editor's Items, updated, and the edge selected. Both creation paths stop when
 * the root or editor has an unexpected type or the port is occupied.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.WorkflowEditor.Base;
using solroFen.Studio.Mobile.WorkflowEditor.Edges;
using System;
using System.Linq;
using System.Windows;
using Point = System.Windows.Point;

namespace solroFen.Studio.Mobile.WorkflowEditor.Ports
{
    public class ControlPortViewModel : PortViewModel
    {
        public ControlPortViewModel(IMobileWorkflowItemViewModel item) : base(item)
        {
        }

        public bool IsInput
        {
            get
            {
                if (Item.MobileRoot is not IMobileRootWorkflowItemViewModel work)
                    return false;

                return work.Inputs.Contains(this);
            }
        }

        public bool IsOccupied
        {
            get
            {
                // Inputs are never occupied; an output is occupied as soon as any control edge in
                // the editor's items starts at this item.
                return !IsInput && Item.Editor.AllItems
                    .OfType<ControlEdgeViewModel>().Any(t => t.StartItem == Item);
            }
        }

        public void CreateEdge()
        {
            if (Item.Root is not IMobileRootWorkflowItemViewModel root)
                return;

            if (Item.Editor is not MobileWorkflowEditorViewModel editor)
                return;

            if (IsOccupied)
                return;

            if (root.Inputs.Contains(this))
            {
                // Left is added to the root's position to get the anchor point where the incoming
                // edge meets the port.
                var position = new Point()
                {
                    X = root.Position.X + Left.X,
                    Y = root.Position.Y + Left.Y
                };

                CreateIncomingEdge(Item, position, editor);
            }
            else
            {
                var position = new Point()
                {
                    X = root.Position.X + Right.X,
                    Y = root.Position.Y + Right.Y
                };

                CreateOutgoingEdge(Item, position, editor);
            }
        }

        public ControlEdgeViewModel CreateEdgeFromMousePosition(Point end)
        {
            if (Item.Root is not IMobileRootWorkflowItemViewModel root)
                return null;

            if (Item.Editor is not MobileWorkflowEditorViewModel editor)
                return null;

            if (IsOccupied)
                return null;

            var isInput = root.Inputs.Contains(this);
            ControlEdgeViewModel edge = null;
            if (isInput)
            {
                var position = new Point()
                {
                    X = root.Position.X + Left.X,
                    Y = root.Position.Y + Left.Y
                };

                edge = CreateIncomingEdge(Item, position, editor, end);
            }
            else
            {
                var position = new Point()
                {
                    X = root.Position.X + Right.X,
                    Y = root.Position.Y + Right.Y
                };

                edge = CreateOutgoingEdge(Item, position, editor, end);
            }

            return edge;
        }

        private ControlEdgeViewModel CreateIncomingEdge(IMobileWorkflowItemViewModel item, Point position, MobileWorkflowEditorViewModel editor,
            Point? relativeStart = null)
        {
            // Without a mouse point the edge begins 100 units left of the port: for a port at
            // (300,50) the edge sits at (200,50) with Start (0,0) and End and Size (100,0), so its
            // end lands on the port.
            var start = relativeStart ?? new Point(-100, 0);
            var pos = new Core.Contract.Point(position.X + start.X, position.Y + start.Y);

            var edge = editor.MobileItemManager.CreateControlEdge(editor.Workflow, pos);
            if (edge == null)
                return null;

            edge.EndItem = item.MobileWorkflowItem;
            edge.Start = new Core.Contract.Point(0, 0);
            // Absolute values keep End and Size non-negative whatever the sign of the offset, e.g.
            // a start of (-60,-30) gives End (60,30).
            edge.End = new Core.Contract.Point(Math.Abs(start.X), Math.Abs(start.Y));
            edge.Size = new Core.Contract.Size(Math.Abs(start.X), Math.Abs(start.Y));

            // The view model is found by matching its Edge; if none is present, null is returned
            // even though the edge itself was created.
            var ui = editor.Items.OfType<ControlEdgeViewModel>().FirstOrDefault(t => t.Edge == edge);
            if (ui == null)
                return null;

            ui.Update();
            editor.Select(edge);
            return ui;
        }

        private ControlEdgeViewModel CreateOutgoingEdge(IMobileWorkflowItemViewModel item, Point position, MobileWorkflowEditorViewModel editor,
            Point? relativeEnd = null)
        {
            // Outgoing edges are placed at the port itself and extend by the offset, by default
            // 100 units to the right.
            var end = relativeEnd ?? new Point(100, 0);
            var edge = editor.MobileItemManager.CreateControlEdge(editor.Workflow, new Core.Contract.Point(position.X, position.Y));
            if (edge == null)
                return null;

            edge.StartItem = item.MobileWorkflowItem;
            edge.Start = new Core.Contract.Point(0, 0);
            edge.End = new Core.Contract.Point(Math.Abs(end.X), Math.Abs(end.Y));
            edge.Size = new Core.Contract.Size(Math.Abs(end.X), Math.Abs(end.Y));

            var ui = editor.Items.OfType<ControlEdgeViewModel>().FirstOrDefault(t => t.Edge == edge);
            if (ui == null)
                return null;

            ui.Update();
            editor.Select(edge);
            return ui;
        }
    }
}
