namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Base;

/// <summary>
/// Canvas control of a view bound to a domain class; its DataContext is the view's
/// <see cref="DataboundViewViewModel{T}"/>.
/// </summary>
public class DataboundWorkflowControl : WebWorkflowItemControl
{
}
