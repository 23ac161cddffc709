using System.Windows;
using Point = System.Windows.Point;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.WorkflowEditor;
using solroFen.Studio.Mobile.WorkflowEditor.Base;

namespace solroFen.Studio.Mobile.WorkflowEditor.Ports
{
  /// <summary>
  /// A connection point of an item. The ports live in the lists of the item's root;
  /// <see cref="Left"/> and <see cref="Right"/> are the points where edges attach, relative to the
  /// root's position, and are set by the port's control once it is laid out.
  /// </summary>
  public abstract class PortViewModel : ObservableObject, IEdgeHitTestTarget
  {
    private bool _isHighlighted;
    private Point _left;
    private Point _right;

    protected PortViewModel(IMobileWorkflowItemViewModel item)
    {
      Item = item;
    }

    /// <summary>
    /// The item the port belongs to; a child's port is shown by its root.
    /// </summary>
    public IMobileWorkflowItemViewModel Item { get; }

    public Point Left
    {
      get => _left;
      set => SetProperty(ref _left, value);
    }

    public Point Right
    {
      get => _right;
      set => SetProperty(ref _right, value);
    }

    public bool IsHighlighted
    {
      get => _isHighlighted;
      set => SetProperty(ref _isHighlighted, value);
    }
  }
}
