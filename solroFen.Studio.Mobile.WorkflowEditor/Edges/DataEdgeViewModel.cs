/*
 * Keeps a data edge's ends on the data ports they join, and hands each attach, detach and free
 * drop to the data edge manager together with the edge's current geometry. The base class fits the
 * edge's box around both ends in Update. This class supplies the anchors by searching every root
 * item's port lists for the view model that wraps the model's start output or end input. Attaching
 * calls Update at once, and a change of StartPort or EndPort on the model calls it again.
 */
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
  /// A data edge: it runs from a data output to a data input. Attaching and detaching its ends goes
  /// through the data edge manager, so it can be undone.
  /// </summary>
  public class DataEdgeViewModel : EdgeViewModel<DataEdge>
  {
    private readonly IDataEdgeManager _manager;

    public DataEdgeViewModel(MobileWorkflowEditorViewModel editor, DataEdge model, IDataEdgeManager manager) : base(editor, model)
    {
      _manager = manager;
    }

    public override string TypeName => Translations.DataEdge;

    /// <summary>
    /// The adorner calls this on every drag step; the null check means only the first step calls
    /// the manager.
    /// </summary>
    public void RemoveStart()
    {
      if (Edge.StartPort != null)
        _manager.SetStartPort(Edge, null);
    }

    public void RemoveEnd()
    {
      if (Edge.EndPort != null)
        _manager.SetEndPort(Edge, null);
    }

    public void SetStartPort(DataOutputViewModel port)
    {
      // The geometry is read before the manager call, so the manager gets the box as it stands at
      // the drop.
      var (position, size, start, end) = ModelGeometry;
      _manager.SetStartPort(Edge, port.Output, position, size, start, end);
      // Update then snaps the start onto the port's anchor and refits the box.
      Update();
    }

    public void SetEndPort(DataInputViewModel port)
    {
      var (position, size, start, end) = ModelGeometry;
      _manager.SetEndPort(Edge, port.Input, position, size, start, end);
      Update();
    }

    /// <summary>
    /// No Update is needed here, because MoveStartBy has already put the free start at this point.
    /// </summary>
    public void SetModelStartPoint()
    {
      var (position, size, start, end) = ModelGeometry;
      _manager.SetStartPoint(Edge, position, size, start, end);
    }

    public void SetModelEndPoint()
    {
      var (position, size, start, end) = ModelGeometry;
      _manager.SetEndPoint(Edge, position, size, start, end);
    }

    protected override Point? GetStartAnchor()
    {
      if (Edge.StartPort == null)
        return null;

      // If no root shows this output, the anchor is null and Update keeps the current point.
      var port = Editor.Items.OfType<IMobileRootWorkflowItemViewModel>()
        .SelectMany(r => r.Outputs).OfType<DataOutputViewModel>()
        .FirstOrDefault(p => p.Output == Edge.StartPort);
      // True picks the port's right anchor, where outputs sit; the end uses the left anchor.
      return port == null ? null : GetAnchor(port, true);
    }

    protected override Point? GetEndAnchor()
    {
      if (Edge.EndPort == null)
        return null;

      var port = Editor.Items.OfType<IMobileRootWorkflowItemViewModel>()
        .SelectMany(r => r.Inputs).OfType<DataInputViewModel>()
        .FirstOrDefault(p => p.Input == Edge.EndPort);
      return port == null ? null : GetAnchor(port, false);
    }

    protected override void Model_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      base.Model_PropertyChanged(sender, e);

      // A port set on the model from elsewhere moves the end here too.
      if (e.PropertyName is nameof(Edge.StartPort) or nameof(Edge.EndPort))
      {
        Update();
      }
    }
  }
}
