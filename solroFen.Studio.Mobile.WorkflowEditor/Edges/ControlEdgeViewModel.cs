using System.Linq;
using System.Windows;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.WorkflowEditor.Base;
using solroFen.Studio.Mobile.WorkflowEditor.Ports;
using solroFen.Studio.Mobile.WorkflowEditor.Properties;

namespace solroFen.Studio.Mobile.WorkflowEditor.Edges
{
  /// <summary>
  /// A control-flow edge: it starts at the control output of an item and ends at the control input
  /// of a root item. Attaching and detaching its ends goes through the control edge manager, so it
  /// can be undone.
  /// </summary>
  public class ControlEdgeViewModel : EdgeViewModel<ControlEdge>
  {
    private readonly IControlEdgeManager _manager;

    public ControlEdgeViewModel(MobileWorkflowEditorViewModel editor, ControlEdge model, IControlEdgeManager manager) : base(editor, model)
    {
      _manager = manager;
    }

    public override string TypeName => Translations.ControlEdge;

    /// <summary>
    /// Detaches the start from its item; a free start does nothing.
    /// </summary>
    public void RemoveStart()
    {
      if (Edge.StartItem != null)
        _manager.SetStartItem(Edge, null);
    }

    /// <summary>
    /// Detaches the end from its item; a free end does nothing.
    /// </summary>
    public void RemoveEnd()
    {
      if (Edge.EndItem != null)
        _manager.SetEndItem(Edge, null);
    }

    public void SetStartItem(IMobileWorkflowItemViewModel item)
    {
      var (position, size, start, end) = ModelGeometry;
      _manager.SetStartItem(Edge, item.MobileWorkflowItem, position, size, start, end);
      Update();
    }

    public void SetEndItem(IMobileWorkflowItemViewModel item)
    {
      var (position, size, start, end) = ModelGeometry;
      _manager.SetEndItem(Edge, item.MobileWorkflowItem, position, size, start, end);
      Update();
    }

    /// <summary>
    /// Stores the free start where it was dropped.
    /// </summary>
    public void SetModelStartPoint()
    {
      var (position, size, start, end) = ModelGeometry;
      _manager.SetStartPoint(Edge, position, size, start, end);
    }

    /// <summary>
    /// Stores the free end where it was dropped.
    /// </summary>
    public void SetModelEndPoint()
    {
      var (position, size, start, end) = ModelGeometry;
      _manager.SetEndPoint(Edge, position, size, start, end);
    }

    /// <summary>
    /// The start sits on the control output of its item, which the item's root shows.
    /// </summary>
    protected override Point? GetStartAnchor()
    {
      if (Edge.StartItem == null)
        return null;

      var port = Editor.Items.OfType<IMobileRootWorkflowItemViewModel>()
        .SelectMany(r => r.Outputs).OfType<ControlPortViewModel>()
        .FirstOrDefault(p => p.Item.MobileWorkflowItem == Edge.StartItem);
      return port == null ? null : GetAnchor(port, true);
    }

    /// <summary>
    /// The end sits on the control input of its root item.
    /// </summary>
    protected override Point? GetEndAnchor()
    {
      if (Edge.EndItem == null)
        return null;

      var port = Editor.Items.OfType<IMobileRootWorkflowItemViewModel>()
        .SelectMany(r => r.Inputs).OfType<ControlPortViewModel>()
        .FirstOrDefault(p => p.Item.MobileWorkflowItem == Edge.EndItem);
      return port == null ? null : GetAnchor(port, false);
    }
  }
}
