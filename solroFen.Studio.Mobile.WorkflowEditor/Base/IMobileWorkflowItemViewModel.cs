using solroFen.Studio.Core.WorkflowEditor;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.WorkflowEditor.Base
{
  /// <summary>
  /// An item of the mobile workflow editor: its model as a mobile item and the root item that owns
  /// its ports.
  /// </summary>
  public interface IMobileWorkflowItemViewModel : IWorkflowItemViewModel
  {
    MobileWorkflowItem MobileWorkflowItem { get; }

    /// <summary>
    /// Null when the root is not a mobile root.
    /// </summary>
    IMobileRootWorkflowItemViewModel MobileRoot { get; }
  }
}
