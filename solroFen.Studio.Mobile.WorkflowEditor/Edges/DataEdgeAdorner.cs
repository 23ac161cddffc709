using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using solroFen.Studio.Core.WorkflowEditor;
using solroFen.Studio.Core.WorkflowEditor.Adorners;
using solroFen.Studio.Mobile.WorkflowEditor.Ports;
using solroFen.Studio.Mobile.WorkflowEditor.Properties;

namespace solroFen.Studio.Mobile.WorkflowEditor.Edges;

/// <summary>
/// Adorner with two drag handles, one per end of a data edge. A dragged end is detached from its
/// port and follows the mouse; dropped on a port of the right direction (an output for the start,
/// an input for the end) it is attached there, elsewhere it stays a free point.
/// </summary>
public class DataEdgeAdorner : Adorner
{
	private readonly ControlEdgeHitTester _hitTester;

	private readonly List<IEdgeHitTestTarget> _highlightables = new List<IEdgeHitTestTarget>();

	private readonly VisualCollection _visuals;

	public StudioThumb Start { get; }

	public StudioThumb End { get; }

	public DataEdgeAdorner(UIElement adornedElement)
		: base(adornedElement)
	{
		_visuals = new VisualCollection(this);
		_hitTester = new ControlEdgeHitTester(adornedElement);
		Start = new StudioThumb();
		Start.DragDelta += Start_DragDelta;
		Start.DragCompleted += Start_DragCompleted;
		End = new StudioThumb();
		End.DragDelta += End_DragDelta;
		End.DragCompleted += End_DragCompleted;
		_visuals.Add(Start);
		_visuals.Add(End);
	}

	protected override Visual GetVisualChild(int index) => _visuals[index];

	protected override int VisualChildrenCount => _visuals.Count;

	protected override Size ArrangeOverride(Size finalSize)
	{
		if (AdornedElement is DataEdgeControl control)
		{
			Start.Arrange(new Rect(control.Start.X - Start.Width / 2.0, control.Start.Y - Start.Height / 2.0, Start.Width, Start.Height));
			End.Arrange(new Rect(control.End.X - End.Width / 2.0, control.End.Y - End.Height / 2.0, End.Width, End.Height));
		}
		return base.ArrangeOverride(finalSize);
	}

	private DataEdgeViewModel? Edge => (AdornedElement as DataEdgeControl)?.DataContext as DataEdgeViewModel;

	private void Start_DragDelta(object sender, DragDeltaEventArgs e)
	{
		if (Edge is not { } edge)
			return;

		edge.RemoveStart();
		edge.MoveStartBy(e.HorizontalChange, e.VerticalChange);
		Highlight(HitTest(edge, true));
	}

	private void End_DragDelta(object sender, DragDeltaEventArgs e)
	{
		if (Edge is not { } edge)
			return;

		edge.RemoveEnd();
		edge.MoveEndBy(e.HorizontalChange, e.VerticalChange);
		Highlight(HitTest(edge, false));
	}

	private void Start_DragCompleted(object sender, DragCompletedEventArgs e)
	{
		if (Edge is not { } edge)
			return;

		Highlight([]);
		if (HitTest(edge, true).OfType<DataOutputViewModel>().FirstOrDefault() is { } port)
			edge.SetStartPort(port);
		else
			edge.SetModelStartPoint();

		FinishUndoGroup(Start, edge);
	}

	private void End_DragCompleted(object sender, DragCompletedEventArgs e)
	{
		if (Edge is not { } edge)
			return;

		Highlight([]);
		if (HitTest(edge, false).OfType<DataInputViewModel>().FirstOrDefault() is { } port)
			edge.SetEndPort(port);
		else
			edge.SetModelEndPoint();

		FinishUndoGroup(End, edge);
	}

	private IEnumerable<IEdgeHitTestTarget> HitTest(DataEdgeViewModel edge, bool start)
	{
		var point = start ? edge.Start : edge.End;
		var targets = _hitTester.HitTest(new Point(edge.Position.X + point.X, edge.Position.Y + point.Y));
		return start ? targets.OfType<DataOutputViewModel>() : targets.OfType<DataInputViewModel>();
	}

	private void Highlight(IEnumerable<IEdgeHitTestTarget> targets)
	{
		_highlightables.ForEach(h => h.IsHighlighted = false);
		_highlightables.Clear();
		_highlightables.AddRange(targets);
		_highlightables.ForEach(h => h.IsHighlighted = true);
	}

	/// <summary>
	/// A drag that began with the creation of the edge closes the undo group the port opened, so
	/// creating and attaching are undone together.
	/// </summary>
	private static void FinishUndoGroup(StudioThumb thumb, DataEdgeViewModel edge)
	{
		if (thumb.ShouldEndUndoGroup)
		{
			thumb.ShouldEndUndoGroup = false;
			edge.Model.Workflow.UndoManager.FinishGroup(Translations.CreateDataEdge);
		}
	}
}
