/*
 * View model for a data input port that creates an incoming data edge ending at its Input. The
 * edge is placed to the left of the port, 100 units by default or at the given mouse offset, then
 * its DataEdgeViewModel is found in the editor's items, updated, and the edge selected. Nothing is
 * created when the root or editor has an unexpected type or the Input is already occupied.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.WorkflowEditor.Base;
using solroFen.Studio.Mobile.WorkflowEditor.Edges;
using System;
using System.Linq;
using System.Windows;
using Point = System.Windows.Point;

namespace solroFen.Studio.Mobile.WorkflowEditor.Ports
{
    public class DataInputViewModel : DataPortViewModel
    {
        public DataInputViewModel(IMobileWorkflowItemViewModel item, Input input) : base(item, input)
        {
            Input = input;
        }

        /// <summary>
        /// Underlying input model; both occupancy and the new edge's EndPort come from it.
        /// </summary>
        public Input Input { get; }

        public bool IsOccupied
        {
            get
            {
                return Input.IsOccupied;
            }
        }

        internal override void CreateEdge()
        {
            if (Item.Root is not IMobileRootWorkflowItemViewModel root)
                return;

            if (Item.Editor is not MobileWorkflowEditorViewModel editor)
                return;

            if (Input.IsOccupied)
                return;

            var position = new Point()
            {
                X = root.Position.X + Left.X,
                Y = root.Position.Y + Left.Y
            };
            CreateIncomingEdge(position, editor);
        }

        internal override DataEdgeViewModel CreateEdgeFromMousePosition(Point end)
        {
            if (Item.Root is not IMobileRootWorkflowItemViewModel root)
                return null;

            if (Item.Editor is not MobileWorkflowEditorViewModel editor)
                return null;

            if (IsOccupied)
                return null;

            var position = new Point()
            {
                X = root.Position.X + Left.X,
                Y = root.Position.Y + Left.Y
            };

            return CreateIncomingEdge(position, editor, end);
        }

        private DataEdgeViewModel CreateIncomingEdge(Point position, MobileWorkflowEditorViewModel editor,
            Point? relativeStart = null)
        {
            // The default start (-100,0) puts the edge 100 units left of the port, e.g. a port at
            // (40,80) gives position (-60,80) with End and Size (100,0).
            var start = relativeStart ?? new Point(-100, 0);
            var pos = new Core.Contract.Point(position.X + start.X, position.Y + start.Y);

            var edge = editor.MobileItemManager.CreateDataEdge(editor.Workflow, pos);
            if (edge == null)
                return null;

            edge.EndPort = Input;
            edge.Start = new Core.Contract.Point(0, 0);
            edge.End = new Core.Contract.Point(Math.Abs(start.X), Math.Abs(start.Y));
            edge.Size = new Core.Contract.Size(Math.Abs(start.X), Math.Abs(start.Y));

            // Null when no DataEdgeViewModel wraps the new edge; the caller then gets no view
            // model to drag.
            var ui = editor.Items.OfType<DataEdgeViewModel>().FirstOrDefault(t => t.Edge == edge);
            if (ui == null)
                return null;

            ui.Update();
            editor.Select(edge);
            return ui;
        }
    }
}
