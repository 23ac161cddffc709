using solroFen.Studio.Mobile.WorkflowEditor.Base;

namespace solroFen.Studio.Mobile.WorkflowEditor.Equals
{
    /// <summary>
    /// Represents the view that will be used within the diagram for this item
    /// </summary>
    public class EqualsControl : MobileWorkflowItemControl
    {

    }
}
