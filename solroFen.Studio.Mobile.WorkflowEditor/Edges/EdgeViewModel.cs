using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using solroFen.Studio.Core.WorkflowEditor;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.WorkflowEditor.Base;
using solroFen.Studio.Mobile.WorkflowEditor.Ports;

namespace solroFen.Studio.Mobile.WorkflowEditor.Edges
{
  /// <summary>
  /// Shared geometry of control and data edges. <see cref="Start"/> and <see cref="End"/> are
  /// relative to the edge's position and never negative, so the edge's box is the rectangle between
  /// them. An end attached to a port follows that port; a free end keeps its point.
  /// </summary>
  public abstract class EdgeViewModel<T> : MobileWorkflowItemViewModel<T>, IEdgeViewModel where T : MobileWorkflowItem, Core.Entities.Workflow.IEdge
  {
    private Point _start;
    private Point _end;

    protected EdgeViewModel(MobileWorkflowEditorViewModel editor, T model) : base(editor, model)
    {
      _start = new Point(model.Start.X, model.Start.Y);
      _end = new Point(model.End.X, model.End.Y);
    }

    public T Edge => Model;

    public Point Start
    {
      get => _start;
      set => SetProperty(ref _start, value);
    }

    public Point End
    {
      get => _end;
      set => SetProperty(ref _end, value);
    }

    /// <summary>
    /// Edges are drawn above the items they join.
    /// </summary>
    public override int ZIndex => 1;

    public override bool IsEdgeSource => false;

    public override bool IsEdgeTarget => false;

    public IWorkflowItemViewModel StartItem => Editor.AllItems.FirstOrDefault(i => i.Model == Model.StartItem);

    public IWorkflowItemViewModel EndItem => Editor.AllItems.FirstOrDefault(i => i.Model == Model.EndItem);

    /// <summary>
    /// The point where the start is attached, in workflow coordinates; null while it is free.
    /// </summary>
    protected abstract Point? GetStartAnchor();

    /// <summary>
    /// The point where the end is attached, in workflow coordinates; null while it is free.
    /// </summary>
    protected abstract Point? GetEndAnchor();

    /// <summary>
    /// Moves attached ends onto their ports and fits the edge's box around both ends.
    /// </summary>
    public void Update()
    {
      var start = GetStartAnchor() ?? new Point(Position.X + Start.X, Position.Y + Start.Y);
      var end = GetEndAnchor() ?? new Point(Position.X + End.X, Position.Y + End.Y);

      SetGeometry(start, end);
    }

    /// <summary>
    /// Moves the free start by the given distance.
    /// </summary>
    public void MoveStartBy(double x, double y)
    {
      SetGeometry(new Point(Position.X + Start.X + x, Position.Y + Start.Y + y), new Point(Position.X + End.X, Position.Y + End.Y));
    }

    /// <summary>
    /// Moves the free end by the given distance.
    /// </summary>
    public void MoveEndBy(double x, double y)
    {
      SetGeometry(new Point(Position.X + Start.X, Position.Y + Start.Y), new Point(Position.X + End.X + x, Position.Y + End.Y + y));
    }

    private void SetGeometry(Point start, Point end)
    {
      // For example, a start at (200, 50) and an end at (100, 80) give the position (100, 50), the
      // start (100, 0), the end (0, 30) and the size 100x30.
      Position = new Point(Math.Min(start.X, end.X), Math.Min(start.Y, end.Y));
      Start = new Point(start.X - Position.X, start.Y - Position.Y);
      End = new Point(end.X - Position.X, end.Y - Position.Y);
      Width = Math.Abs(start.X - end.X);
      Height = Math.Abs(start.Y - end.Y);
    }

    /// <summary>
    /// The geometry to store in the model: position, size, start and end.
    /// </summary>
    protected (Core.Contract.Point Position, Core.Contract.Size Size, Core.Contract.Point Start, Core.Contract.Point End) ModelGeometry =>
      (new Core.Contract.Point(Position.X, Position.Y), new Core.Contract.Size(Width, Height), new Core.Contract.Point(Start.X, Start.Y), new Core.Contract.Point(End.X, End.Y));

    /// <summary>
    /// The attach point of a port: the root's position plus the port's anchor, or the middle of the
    /// root's left or right side while the port has not been laid out.
    /// </summary>
    protected static Point GetAnchor(PortViewModel port, bool right)
    {
      var root = port.Item.MobileRoot ?? port.Item as IMobileRootWorkflowItemViewModel;
      var anchor = right ? port.Right : port.Left;
      if (anchor == default && root != null)
      {
        anchor = new Point(right ? root.Width : 0, root.Height / 2);
      }

      var origin = root?.Position ?? port.Item.Position;
      return new Point(origin.X + anchor.X, origin.Y + anchor.Y);
    }

    protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      base.Model_PropertyChanged(sender, e);

      switch (e.PropertyName)
      {
        case nameof(Model.Start):
          Start = new Point(Model.Start.X, Model.Start.Y);
          break;
        case nameof(Model.End):
          End = new Point(Model.End.X, Model.End.Y);
          break;
        case nameof(Model.StartItem):
        case nameof(Model.EndItem):
          RaisePropertyChanged(e.PropertyName);
          Update();
          break;
      }
    }
  }
}
