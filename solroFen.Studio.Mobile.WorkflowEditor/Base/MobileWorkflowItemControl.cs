using solroFen.Studio.Core.WorkflowEditor;

namespace solroFen.Studio.Mobile.WorkflowEditor.Base
{
  /// <summary>
  /// Visual of a top-level item of the mobile workflow editor; its DataContext is the item's view
  /// model. The look (header, children and ports) comes from its style in ItemTemplates.xaml.
  /// </summary>
  public class MobileWorkflowItemControl : SelectableWorkflowControl
  {
  }
}
