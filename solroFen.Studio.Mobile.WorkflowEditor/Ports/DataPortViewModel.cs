using System.Windows;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.WorkflowEditor.Base;
using solroFen.Studio.Mobile.WorkflowEditor.Edges;

namespace solroFen.Studio.Mobile.WorkflowEditor.Ports
{
  /// <summary>
  /// A port that carries data, shown with the name, type and description of the model's port.
  /// </summary>
  public abstract class DataPortViewModel : PortViewModel
  {
    protected DataPortViewModel(IMobileWorkflowItemViewModel item, Port port) : base(item)
    {
      Port = port;
    }

    public Port Port { get; }

    public string Name => Port.Name;

    public string Description => Port.Description;

    public PortType Type => Port.Type;

    /// <summary>
    /// Adds an edge of default length at the port.
    /// </summary>
    internal abstract void CreateEdge();

    /// <summary>
    /// Adds an edge whose free end lies at the given point, relative to the port's control.
    /// </summary>
    internal abstract DataEdgeViewModel CreateEdgeFromMousePosition(Point end);
  }
}
