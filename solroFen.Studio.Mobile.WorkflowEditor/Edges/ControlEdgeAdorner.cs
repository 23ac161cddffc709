/*
 * Adds two drag handles to a control edge, one centred on each of its end points, and lets the
 * user reshape the edge by dragging them. Each drag step rewrites the edge view model's Position,
 * Start, End, Width and Height, calls Update, and highlights whatever the hit tester finds under
 * the dragged point. When the drag ends, the highlights are cleared. The dragged end is then
 * attached to the first control port under it, or else kept as a free point, and an open undo
 * group may be finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using solroFen.Studio.Core.WorkflowEditor;
using solroFen.Studio.Core.WorkflowEditor.Adorners;
using solroFen.Studio.Mobile.WorkflowEditor.Ports;
using solroFen.Studio.Mobile.WorkflowEditor.Properties;

namespace solroFen.Studio.Mobile.WorkflowEditor.Edges;

public class ControlEdgeAdorner : Adorner
{
	/// <summary>
	/// Built once from the adorned element. It is asked for hits at the start or end point of the
	/// view model on every drag step and again when the drag completes.
	/// </summary>
	private readonly ControlEdgeHitTester _hitTester;

	/// <summary>
	/// Targets lit by the latest drag step. Every step and every drag completion unhighlights and
	/// clears them first, so only what lies under the current point stays lit.
	/// </summary>
	private readonly List<IEdgeHitTestTarget> _highlightables = new List<IEdgeHitTestTarget>();

	/// <summary>
	/// Holds the two thumbs as visual children of the adorner, with Start at index 0 and End at
	/// index 1.
	/// </summary>
	private readonly VisualCollection _visuals;

	public StudioThumb Start { get; }

	public StudioThumb End { get; }

	public ControlEdgeAdorner(UIElement adornedElement)
		: base(adornedElement)
	{
		_visuals = new VisualCollection(this);
		_hitTester = new ControlEdgeHitTester(base.AdornedElement);
		StudioThumb studioThumb = (Start = new StudioThumb());
		studioThumb.DragDelta += Start_DragDelta;
		studioThumb.DragCompleted += Start_DragCompleted;
		StudioThumb studioThumb2 = (End = new StudioThumb());
		studioThumb2.DragDelta += End_DragDelta;
		studioThumb2.DragCompleted += End_DragCompleted;
		// The thumbs reach the visual tree only through this collection, which GetVisualChild and
		// VisualChildrenCount expose.
		_visuals.Add(Start);
		_visuals.Add(End);
	}

	protected override Visual GetVisualChild(int index)
	{
		return _visuals[index];
	}

	protected override int VisualChildrenCount => _visuals.Count;

	protected override Size ArrangeOverride(Size finalSize)
	{
		if (base.AdornedElement is ControlEdgeControl controlEdgeControl)
		{
			// Centres each thumb on its edge point: a point at (100, 40) with a 10 by 10 thumb
			// gives a rect at (95, 35). If the adorned element is not a ControlEdgeControl, the
			// thumbs are not arranged.
			Start.Arrange(new Rect(controlEdgeControl.Start.X - Start.Width / 2.0, controlEdgeControl.Start.Y - Start.Height / 2.0, Start.Width, Start.Height));
			End.Arrange(new Rect(controlEdgeControl.End.X - End.Width / 2.0, controlEdgeControl.End.Y - End.Height / 2.0, End.Width, End.Height));
		}
		return base.ArrangeOverride(finalSize);
	}

	private void Start_DragDelta(object sender, DragDeltaEventArgs e)
	{
		// Does nothing unless the adorned element is a ControlEdgeControl whose DataContext is a
		// ControlEdgeViewModel; the same guard opens the other three handlers.
		if (!(base.AdornedElement is ControlEdgeControl controlEdgeControl) || !(controlEdgeControl.DataContext is ControlEdgeViewModel controlEdgeViewModel))
		{
			return;
		}
		double horizontalChange = e.HorizontalChange;
		double verticalChange = e.VerticalChange;
		// Runs before any coordinate below is rewritten.
		controlEdgeViewModel.RemoveStart();
		// Start and End are local to Position and kept non-negative. When the start crosses past
		// the end, Position moves to the end, which keeps its place, and newStartX is the start
		// measured from it: with Start.X 0, End.X 30 and a change of 50, End.X - 50 is below zero,
		// newStartX is 20, so Start.X becomes 20, End.X 0 and Position moves by 30.
		if (controlEdgeViewModel.Start.X > controlEdgeViewModel.End.X || controlEdgeViewModel.End.X - horizontalChange < 0.0)
		{
			double newStartX = controlEdgeViewModel.Start.X + horizontalChange - controlEdgeViewModel.End.X;
			controlEdgeViewModel.Position = new Point(controlEdgeViewModel.Position.X + controlEdgeViewModel.End.X - Math.Max(0.0, 0.0 - newStartX), controlEdgeViewModel.Position.Y);
			controlEdgeViewModel.Start = new Point(Math.Max(0.0, newStartX), controlEdgeViewModel.Start.Y);
			controlEdgeViewModel.End = new Point(Math.Max(0.0, 0.0 - newStartX), controlEdgeViewModel.End.Y);
		}
		else
		{
			// Normal case: the start stays at X 0 and Position follows the pointer, while End.X
			// shrinks by the same amount so the end keeps its place. With End.X 30 and a change of
			// 10, Position gains 10 and End.X becomes 20.
			controlEdgeViewModel.Position = new Point(controlEdgeViewModel.Position.X + horizontalChange, controlEdgeViewModel.Position.Y);
			controlEdgeViewModel.Start = new Point(0.0, controlEdgeViewModel.Start.Y);
			controlEdgeViewModel.End = new Point(Math.Max(0.0, controlEdgeViewModel.End.X - horizontalChange), controlEdgeViewModel.End.Y);
		}
		// The vertical axis follows the same rules, independently of the horizontal one, so the
		// start may cross the end on one axis only.
		if (controlEdgeViewModel.Start.Y > controlEdgeViewModel.End.Y || controlEdgeViewModel.End.Y - verticalChange < 0.0)
		{
			double newStartY = controlEdgeViewModel.Start.Y + verticalChange - controlEdgeViewModel.End.Y;
			controlEdgeViewModel.Position = new Point(controlEdgeViewModel.Position.X, controlEdgeViewModel.Position.Y + controlEdgeViewModel.End.Y - Math.Max(0.0, 0.0 - newStartY));
			controlEdgeViewModel.Start = new Point(controlEdgeViewModel.Start.X, Math.Max(0.0, newStartY));
			controlEdgeViewModel.End = new Point(controlEdgeViewModel.End.X, Math.Max(0.0, 0.0 - newStartY));
		}
		else
		{
			controlEdgeViewModel.Position = new Point(controlEdgeViewModel.Position.X, controlEdgeViewModel.Position.Y + verticalChange);
			controlEdgeViewModel.Start = new Point(controlEdgeViewModel.Start.X, 0.0);
			controlEdgeViewModel.End = new Point(controlEdgeViewModel.End.X, Math.Max(0.0, controlEdgeViewModel.End.Y - verticalChange));
		}
		// After both axes, one of Start and End is 0 on each axis. Position is therefore the
		// top-left corner, and Width and Height equal the other point's coordinates.
		controlEdgeViewModel.Width = Math.Abs(controlEdgeViewModel.Start.X - controlEdgeViewModel.End.X);
		controlEdgeViewModel.Height = Math.Abs(controlEdgeViewModel.Start.Y - controlEdgeViewModel.End.Y);
		controlEdgeViewModel.Update();
		// Unlight the previous step's targets before lighting the ones now under the start point.
		_highlightables.ForEach(delegate(IEdgeHitTestTarget h)
		{
			h.IsHighlighted = false;
		});
		_highlightables.Clear();
		_highlightables.AddRange(_hitTester.HitTestStartPoint(controlEdgeViewModel));
		_highlightables.ForEach(delegate(IEdgeHitTestTarget h)
		{
			h.IsHighlighted = true;
		});
	}

	private void End_DragDelta(object sender, DragDeltaEventArgs e)
	{
		if (!(base.AdornedElement is ControlEdgeControl controlEdgeControl) || !(controlEdgeControl.DataContext is ControlEdgeViewModel controlEdgeViewModel))
		{
			return;
		}
		double horizontalChange = e.HorizontalChange;
		double verticalChange = e.VerticalChange;
		// Runs before the end geometry below is rewritten.
		controlEdgeViewModel.RemoveEnd();
		// Mirror of the start case: when the end is left of the start or would go negative, End
		// sits at the origin and Position moves with the pointer until the end passes the start.
		if (controlEdgeViewModel.End.X < controlEdgeViewModel.Start.X || controlEdgeViewModel.End.X + horizontalChange < 0.0)
		{
			// With Start.X 0, End.X 30 and a change of -50, startFromNewEndX is 20 and Position
			// moves by -20. Start.X becomes 20 and End.X becomes 0, so the start stays where it
			// was and the end lands 20 to its left.
			double startFromNewEndX = controlEdgeViewModel.Start.X - controlEdgeViewModel.End.X - horizontalChange;
			controlEdgeViewModel.Position = new Point(controlEdgeViewModel.Position.X + controlEdgeViewModel.End.X + horizontalChange - Math.Max(0.0, 0.0 - startFromNewEndX), controlEdgeViewModel.Position.Y);
			controlEdgeViewModel.Start = new Point(Math.Max(0.0, startFromNewEndX), controlEdgeViewModel.Start.Y);
			controlEdgeViewModel.End = new Point(Math.Max(0.0, 0.0 - startFromNewEndX), controlEdgeViewModel.End.Y);
		}
		else
		{
			// This branch runs only when End.X plus the change is not below zero, so newEndX is
			// never negative here. Position stays put, Start.X becomes 0, and End.X grows with the
			// pointer: 30 plus 10 gives 40.
			double newEndX = controlEdgeViewModel.End.X + horizontalChange;
			controlEdgeViewModel.Position = new Point(controlEdgeViewModel.Position.X - Math.Max(0.0, 0.0 - newEndX), controlEdgeViewModel.Position.Y);
			controlEdgeViewModel.Start = new Point(Math.Max(0.0, 0.0 - newEndX), controlEdgeViewModel.Start.Y);
			controlEdgeViewModel.End = new Point(Math.Max(0.0, newEndX), controlEdgeViewModel.End.Y);
		}
		// Y uses the same rules as X.
		if (controlEdgeViewModel.End.Y < controlEdgeViewModel.Start.Y || controlEdgeViewModel.End.Y + verticalChange < 0.0)
		{
			double startFromNewEndY = controlEdgeViewModel.Start.Y - controlEdgeViewModel.End.Y - verticalChange;
			controlEdgeViewModel.Position = new Point(controlEdgeViewModel.Position.X, controlEdgeViewModel.Position.Y + controlEdgeViewModel.End.Y + verticalChange - Math.Max(0.0, 0.0 - startFromNewEndY));
			controlEdgeViewModel.Start = new Point(controlEdgeViewModel.Start.X, Math.Max(0.0, startFromNewEndY));
			controlEdgeViewModel.End = new Point(controlEdgeViewModel.End.X, Math.Max(0.0, 0.0 - startFromNewEndY));
		}
		else
		{
			double newEndY = controlEdgeViewModel.End.Y + verticalChange;
			controlEdgeViewModel.Position = new Point(controlEdgeViewModel.Position.X, controlEdgeViewModel.Position.Y - Math.Max(0.0, 0.0 - newEndY));
			controlEdgeViewModel.Start = new Point(controlEdgeViewModel.Start.X, Math.Max(0.0, 0.0 - newEndY));
			controlEdgeViewModel.End = new Point(controlEdgeViewModel.End.X, Math.Max(0.0, newEndY));
		}
		controlEdgeViewModel.Width = Math.Abs(controlEdgeViewModel.Start.X - controlEdgeViewModel.End.X);
		controlEdgeViewModel.Height = Math.Abs(controlEdgeViewModel.Start.Y - controlEdgeViewModel.End.Y);
		controlEdgeViewModel.Update();
		_highlightables.ForEach(delegate(IEdgeHitTestTarget h)
		{
			h.IsHighlighted = false;
		});
		_highlightables.Clear();
		_highlightables.AddRange(_hitTester.HitTestEndPoint(controlEdgeViewModel));
		_highlightables.ForEach(delegate(IEdgeHitTestTarget h)
		{
			h.IsHighlighted = true;
		});
	}

	private void Start_DragCompleted(object sender, DragCompletedEventArgs e)
	{
		if (!(base.AdornedElement is ControlEdgeControl controlEdgeControl) || !(controlEdgeControl.DataContext is ControlEdgeViewModel controlEdgeViewModel))
		{
			return;
		}
		_highlightables.ForEach(delegate(IEdgeHitTestTarget h)
		{
			h.IsHighlighted = false;
		});
		_highlightables.Clear();
		// Only the first ControlPortViewModel among the hits counts; any other kind of hit target
		// is ignored. With no port hit, the start is kept as a free point in the model.
		ControlPortViewModel controlPortViewModel = _hitTester.HitTestStartPoint(controlEdgeViewModel).OfType<ControlPortViewModel>().FirstOrDefault();
		if (controlPortViewModel != null)
		{
			controlEdgeViewModel.SetStartItem(controlPortViewModel.Item);
		}
		else
		{
			controlEdgeViewModel.SetModelStartPoint();
		}
		// The flag is cleared before FinishGroup, so the undo group for creating the edge is
		// finished once and a later drag of the same thumb does not finish it again.
		if (Start.ShouldEndUndoGroup)
		{
			Start.ShouldEndUndoGroup = false;
			controlEdgeViewModel.Model.Workflow.UndoManager.FinishGroup(Translations.CreateControlEdge);
		}
	}

	private void End_DragCompleted(object sender, DragCompletedEventArgs e)
	{
		if (!(base.AdornedElement is ControlEdgeControl controlEdgeControl) || !(controlEdgeControl.DataContext is ControlEdgeViewModel controlEdgeViewModel))
		{
			return;
		}
		_highlightables.ForEach(delegate(IEdgeHitTestTarget h)
		{
			h.IsHighlighted = false;
		});
		_highlightables.Clear();
		// As for the start, the end attaches to the first control port hit, and otherwise becomes
		// a free point in the model.
		ControlPortViewModel controlPortViewModel = _hitTester.HitTestEndPoint(controlEdgeViewModel).OfType<ControlPortViewModel>().FirstOrDefault();
		if (controlPortViewModel != null)
		{
			controlEdgeViewModel.SetEndItem(controlPortViewModel.Item);
		}
		else
		{
			controlEdgeViewModel.SetModelEndPoint();
		}
		if (End.ShouldEndUndoGroup)
		{
			End.ShouldEndUndoGroup = false;
			controlEdgeViewModel.Model.Workflow.UndoManager.FinishGroup(Translations.CreateControlEdge);
		}
	}
}
