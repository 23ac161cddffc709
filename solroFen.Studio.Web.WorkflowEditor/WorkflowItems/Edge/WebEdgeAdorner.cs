/*
 * Lets the user drag either end of a workflow edge and reattach it to a workflow item. Two
 * StudioThumb children sit centred on the edge's end points. Each drag delta rewrites the edge
 * view model's Position, Start, End, Width and Height so the other end keeps its place, then
 * highlights the item under the mouse. On release the mouse is hit-tested again, the end is bound
 * to a fitting item or set as a model point, and an undo group may be finished. The highlighted
 * item lives in a field shared by the delta and completion handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.WorkflowEditor;
using solroFen.Studio.Core.WorkflowEditor.Adorners;
using solroFen.Studio.Web.WorkflowEditor.Properties;
using Point = System.Windows.Point;
using Size = System.Windows.Size;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Edge;

public class WebEdgeAdorner : Adorner
{
    /// <summary>
    /// Canvas ancestor of the adorned element, found once in the constructor; HitTest searches from
    /// it and measures the mouse position against it.
    /// </summary>
    private readonly Canvas _baseLayer;
    /// <summary>
    /// Holds Start at index 0 and End at index 1 as this adorner's visual children, read by
    /// GetVisualChild and VisualChildrenCount.
    /// </summary>
    private readonly VisualCollection _visuals;
    /// <summary>
    /// Item currently highlighted as a possible attach point; every drag delta and drag completion
    /// clears its highlight before hit testing again.
    /// </summary>
    private IWorkflowItemViewModel _dropTarget;

    public WebEdgeAdorner(UIElement adornedElement)
        : base(adornedElement)
    {
        _visuals = new VisualCollection(this);
        Start = new StudioThumb();
        Start.DragDelta += Start_DragDelta;
        Start.DragCompleted += Start_DragCompleted;

        End = new StudioThumb();
        End.DragDelta += End_DragDelta;
        End.DragCompleted += End_DragCompleted;

        _visuals.Add(Start);
        _visuals.Add(End);

        _baseLayer = adornedElement.FindAncestor<Canvas>(true);
    }

    public StudioThumb Start
    {
        get;
        protected set;
    }

    public StudioThumb End
    {
        get;
        protected set;
    }

    protected override Visual GetVisualChild(int index)
    {
        return _visuals[index];
    }

    protected override int VisualChildrenCount => _visuals.Count;

    protected override Size ArrangeOverride(Size finalSize)
    {
        // Centres each thumb on the matching edge point: edge Start (40, 20) with a 10 by 10 thumb
        // gives a rect at (35, 15). For any other adorned element the thumbs are not arranged
        // here.
        if (AdornedElement is EdgeControl edgeControl)
        {
            Start.Arrange(
                new Rect(
                    edgeControl.Start.X - Start.Width / 2,
                    edgeControl.Start.Y - Start.Height / 2,
                    Start.Width,
                    Start.Height));

            End.Arrange(
                new Rect(
                    edgeControl.End.X - End.Width / 2,
                    edgeControl.End.Y - End.Height / 2,
                    End.Width,
                    End.Height));
        }

        return base.ArrangeOverride(finalSize);
    }

    #region Start Thumb
    /// <summary>
    /// Moves the start point by the drag change while End keeps its absolute position, renormalises
    /// each axis, resizes the box, refreshes the view model and highlights a source item under the
    /// mouse.
    /// </summary>
    private void Start_DragDelta(object sender, DragDeltaEventArgs e)
    {
        if (AdornedElement is not EdgeControl edgeControl)
        {
            return;
        }

        if (edgeControl.DataContext is not WebEdgeViewModel vm)
        {
            return;
        }

        double dx = e.HorizontalChange;
        double dy = e.VerticalChange;

        vm.RemoveStart();

        // Start and End are relative to Position, the box's top-left, and the smaller coordinate
        // stays 0. This branch runs when start lies right of end or crosses it; x is the new start
        // measured from the end. With Start.X=0, End.X=100, dx=130: x=30, so Position.X grows by
        // 100, Start.X=30, End.X=0, and End's absolute X is unchanged.
        if (vm.Start.X > vm.End.X || vm.End.X - dx < 0)
        {
            double x = vm.Start.X + dx - vm.End.X;
            vm.Position = new Point(vm.Position.X + vm.End.X - Math.Max(0, -x), vm.Position.Y);
            vm.Start = new Point(Math.Max(0, x), vm.Start.Y);
            vm.End = new Point(Math.Max(0, -x), vm.End.Y);
        }
        else
        {
            // Start is the left side at local 0, so the box moves by dx and End shifts back by dx:
            // Start.X=0, End.X=100, dx=30 gives Position.X+30 and End.X=70.
            vm.Position = new Point(vm.Position.X + dx, vm.Position.Y);
            vm.Start = new Point(0, vm.Start.Y);
            vm.End = new Point(Math.Max(0, vm.End.X - dx), vm.End.Y);
        }

        // Y follows the X rules: Start.Y=50, End.Y=0, dy=-20 gives y=30, Position.Y unchanged,
        // Start.Y=30, End.Y=0.
        if (vm.Start.Y > vm.End.Y || vm.End.Y - dy < 0)
        {
            double y = vm.Start.Y + dy - vm.End.Y;
            vm.Position = new Point(vm.Position.X, vm.Position.Y + vm.End.Y - Math.Max(0, -y));
            vm.Start = new Point(vm.Start.X, Math.Max(0, y));
            vm.End = new Point(vm.End.X, Math.Max(0, -y));
        }
        else
        {
            vm.Position = new Point(vm.Position.X, vm.Position.Y + dy);
            vm.Start = new Point(vm.Start.X, 0);
            vm.End = new Point(vm.End.X, Math.Max(0, vm.End.Y - dy));
        }

        // Taken only after both axes are set, so the size is the distance between the normalised
        // points.
        vm.Width = Math.Abs(vm.Start.X - vm.End.X);
        vm.Height = Math.Abs(vm.Start.Y - vm.End.Y);

        vm.Update();

        if (_dropTarget is not null)
        {
            _dropTarget.IsHighlighted = false;
        }

        // HitTestSource returns only items that accept edge sources, so a null result leaves no
        // item highlighted.
        IWorkflowItemViewModel target = HitTestSource();
        if (target is not null)
        {
            _dropTarget = target;
            _dropTarget.IsHighlighted = true;
        }
    }
    #endregion

    #region End Thumb
    /// <summary>
    /// Mirror of Start_DragDelta: the end point moves, Start keeps its absolute position, and a
    /// target item under the mouse is highlighted.
    /// </summary>
    private void End_DragDelta(object sender, DragDeltaEventArgs e)
    {
        if (AdornedElement is not EdgeControl edgeControl)
        {
            return;
        }

        if (edgeControl.DataContext is not WebEdgeViewModel vm)
        {
            return;
        }

        double dx = e.HorizontalChange;
        double dy = e.VerticalChange;

        vm.RemoveEnd();

        // End lies left of start or would cross the box's left edge; x is the start measured from
        // the new end. Start.X=100, End.X=0, dx=-30 gives x=130, Position.X-30, Start.X=130,
        // End.X=0, so start's absolute X is unchanged.
        if (vm.End.X < vm.Start.X || vm.End.X + dx < 0)
        {
            double x = vm.Start.X - vm.End.X - dx;
            vm.Position = new Point(vm.Position.X + vm.End.X + dx - Math.Max(0, -x), vm.Position.Y);
            vm.Start = new Point(Math.Max(0, x), vm.Start.Y);
            vm.End = new Point(Math.Max(0, -x), vm.End.Y);
        }
        else
        {
            // End stays right of Start at local 0: Start.X=0, End.X=100, dx=20 gives x=120,
            // Position unchanged and End.X=120.
            double x = vm.End.X + dx;
            vm.Position = new Point(vm.Position.X - Math.Max(0, -x), vm.Position.Y);
            vm.Start = new Point(Math.Max(0, -x), vm.Start.Y);
            vm.End = new Point(Math.Max(0, x), vm.End.Y);
        }

        if (vm.End.Y < vm.Start.Y || vm.End.Y + dy < 0)
        {
            double y = vm.Start.Y - vm.End.Y - dy;
            vm.Position = new Point(vm.Position.X, vm.Position.Y + vm.End.Y + dy - Math.Max(0, -y));
            vm.Start = new Point(vm.Start.X, Math.Max(0, y));
            vm.End = new Point(vm.End.X, Math.Max(0, -y));
        }
        else
        {
            double y = vm.End.Y + dy;
            vm.Position = new Point(vm.Position.X, vm.Position.Y - Math.Max(0, -y));
            vm.Start = new Point(vm.Start.X, Math.Max(0, -y));
            vm.End = new Point(vm.End.X, Math.Max(0, y));
        }

        vm.Width = Math.Abs(vm.Start.X - vm.End.X);
        vm.Height = Math.Abs(vm.Start.Y - vm.End.Y);

        vm.Update();

        if (_dropTarget is not null)
        {
            _dropTarget.IsHighlighted = false;
        }

        IWorkflowItemViewModel target = HitTestDestination();
        if (target is not null)
        {
            _dropTarget = target;
            _dropTarget.IsHighlighted = true;
        }
    }
    #endregion

    /// <summary>
    /// On release the mouse is hit-tested again; the start is bound to a source item under it,
    /// otherwise SetModelStartPoint is called on the view model.
    /// </summary>
    private void Start_DragCompleted(object sender, DragCompletedEventArgs e)
    {
        if (AdornedElement is not EdgeControl edgeControl)
        {
            return;
        }

        if (edgeControl.DataContext is not WebEdgeViewModel vm)
        {
            return;
        }

        if (_dropTarget is not null)
        {
            _dropTarget.IsHighlighted = false;
        }

        IWorkflowItemViewModel target = HitTestSource();
        if (target is not null && target.IsEdgeSource)
        {
            vm.SetStartItem(target);
        }
        else
        {
            vm.SetModelStartPoint();
        }

        // The flag is cleared before FinishGroup, so the undo group labelled CreateEdge is
        // finished once for that flag.
        if (Start.ShouldEndUndoGroup)
        {
            Start.ShouldEndUndoGroup = false;
            vm.Model.Workflow.UndoManager.FinishGroup(Translations.CreateEdge);
        }
    }

    /// <summary>
    /// Mirror of Start_DragCompleted for the end point, using edge targets, SetEndItem and
    /// SetModelEndPoint.
    /// </summary>
    private void End_DragCompleted(object sender, DragCompletedEventArgs e)
    {
        if (AdornedElement is not EdgeControl edgeControl)
        {
            return;
        }

        if (edgeControl.DataContext is not WebEdgeViewModel vm)
        {
            return;
        }

        if (_dropTarget is not null)
        {
            _dropTarget.IsHighlighted = false;
        }

        IWorkflowItemViewModel target = HitTestDestination();
        if (target is not null && target.IsEdgeTarget)
        {
            vm.SetEndItem(target);
        }
        else
        {
            vm.SetModelEndPoint();
        }

        if (End.ShouldEndUndoGroup)
        {
            End.ShouldEndUndoGroup = false;
            vm.Model.Workflow.UndoManager.FinishGroup(Translations.CreateEdge);
        }
    }

    private IWorkflowItemViewModel HitTestSource()
    {
        return HitTest(true);
    }

    private IWorkflowItemViewModel HitTestDestination()
    {
        return HitTest(false);
    }

    /// <summary>
    /// Walks the visuals under the mouse within _baseLayer, skipping elements that are not hit-test
    /// visible and anything inside an EdgeControl. The first hit inside a SelectableWorkflowControl
    /// with a workflow item view model ends the walk, and that item is kept only if it fits the
    /// requested role, so an unfitting item on top hides fitting ones below.
    /// </summary>
    private IWorkflowItemViewModel HitTest(bool isSource)
    {
        List<IWorkflowItemViewModel> list = [];
        VisualTreeHelper.HitTest
        (
            _baseLayer,
            null,
            result =>
            {
                if (result.VisualHit is UIElement uiE && !uiE.IsHitTestVisible)
                {
                    return HitTestResultBehavior.Continue;
                }

                if (result.VisualHit.FindAncestor<EdgeControl>(true) != null)
                {
                    return HitTestResultBehavior.Continue;
                }

                if (result.VisualHit.FindAncestor<SelectableWorkflowControl>(true) is SelectableWorkflowControl flowControl)
                {
                    if (flowControl.DataContext is IWorkflowItemViewModel vm)
                    {
                        if (isSource && vm.IsEdgeSource || !isSource && vm.IsEdgeTarget)
                        {
                            list.Add(vm);
                        }
                        return HitTestResultBehavior.Stop;
                    }
                }

                return HitTestResultBehavior.Continue;
            },
            new PointHitTestParameters(Mouse.GetPosition(_baseLayer))
        );

        // At most one item is ever added, since the callback stops at the first item checked; null
        // means no fitting item was hit.
        return list.Count > 0 ? list.First() : null;
    }
}
