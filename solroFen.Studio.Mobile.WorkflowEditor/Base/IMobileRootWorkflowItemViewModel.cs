using System.Collections.ObjectModel;
using solroFen.Studio.Mobile.WorkflowEditor.Ports;

namespace solroFen.Studio.Mobile.WorkflowEditor.Base
{
  /// <summary>
  /// A top-level item of the mobile workflow editor. It holds the ports of itself and of all its
  /// children: control and data inputs on the left, control and data outputs on the right.
  /// </summary>
  public interface IMobileRootWorkflowItemViewModel : IMobileWorkflowItemViewModel
  {
    ObservableCollection<PortViewModel> Inputs { get; }

    ObservableCollection<PortViewModel> Outputs { get; }
  }
}
