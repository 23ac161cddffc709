/*
 * Starts a new data edge at an output data port. Both entry points resolve the root item and the
 * editor, place the edge's origin at the root position plus the port's Right point, and call a
 * shared helper. The helper has the editor's item manager create the edge model and sets its local
 * geometry. It then finds the matching edge view model in the editor's items, updates it and
 * selects it. If the root or editor cast fails, or a lookup comes back empty, the method stops
 * early.
 */
using solroFen.Studio.Mobile.WorkflowEditor.Base;
using solroFen.Studio.Mobile.WorkflowEditor.Edges;
using System.Linq;
using System;
using System.Windows;
using Point = System.Windows.Point;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.WorkflowEditor.Ports
{
    public class DataOutputViewModel : DataPortViewModel
    {
        public DataOutputViewModel(IMobileWorkflowItemViewModel item, Output output)
            : base(item, output)
        {
            Output = output;
        }

        public Output Output { get; }

        /// <summary>
        /// Uses the helper's default length and discards its result.
        /// </summary>
        internal override void CreateEdge()
        {
            IMobileRootWorkflowItemViewModel root = Item.Root as IMobileRootWorkflowItemViewModel;
            if (root == null)
            {
                return;
            }
            MobileWorkflowEditorViewModel editor = Item.Editor as MobileWorkflowEditorViewModel;
            if (editor == null)
            {
                return;
            }
            // This is the origin in editor coordinates: a root at (200, 50) with Right at (120,
            // 30) gives (320, 80).
            Point position = new Point { X = root.Position.X + Right.X, Y = root.Position.Y + Right.Y };

            CreateOutgoingEdge(position,
                               editor);
        }

        /// <summary>
        /// The given end becomes the edge's End, which is measured from the edge's own origin.
        /// </summary>
        internal override DataEdgeViewModel CreateEdgeFromMousePosition(Point end)
        {
            IMobileRootWorkflowItemViewModel root = Item.Root as IMobileRootWorkflowItemViewModel;
            if (root == null)
            {
                return null;
            }
            MobileWorkflowEditorViewModel editor = Item.Editor as MobileWorkflowEditorViewModel;
            if (editor == null)
            {
                return null;
            }
            Point position = new Point { X = root.Position.X + Right.X, Y = root.Position.Y + Right.Y };

            return CreateOutgoingEdge(position,
                                      editor,
                                      end);
        }

        private DataEdgeViewModel CreateOutgoingEdge(Point position, MobileWorkflowEditorViewModel editor, Point? relativeEnd = null)
        {
            Point end = relativeEnd ?? new Point(100, 0);

            DataEdge edge = editor.MobileItemManager.CreateDataEdge(editor.Workflow,
                                                                     new Core.Contract.Point(position.X, position.Y));
            if (edge == null)
            {
                return null;
            }
            edge.StartPort = Output;
            edge.Start = new Core.Contract.Point(0, 0);
            // Coordinates are taken as absolute values, so an end of (-40, 25) becomes (40, 25).
            edge.End = new Core.Contract.Point(Math.Abs(end.X), Math.Abs(end.Y));
            edge.Size = new Core.Contract.Size(Math.Abs(end.X), Math.Abs(end.Y));
            // The result is null if no editor item wraps this edge, even though the edge model was
            // created.
            DataEdgeViewModel newEdge = editor.Items.OfType<DataEdgeViewModel>().FirstOrDefault(t => t.Edge == edge);
            if (newEdge == null)
            {
                return null;
            }
            // Update runs after StartPort and the geometry are set, so it sees their final values.
            newEdge.Update();
            editor.Select(edge);
            return newEdge;
        }
    }
}
