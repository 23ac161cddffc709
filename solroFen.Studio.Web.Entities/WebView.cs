namespace solroFen.Studio.Web.Entities;

/// <summary>
/// A view of a web workflow: a page of the web client that an endpoint "Workflow:View" can name.
/// </summary>
public abstract class WebView : WebWorkflowItem
{
    protected WebView(Core.Entities.Workflow.Workflow workflow) : base(workflow)
    {
    }
}
