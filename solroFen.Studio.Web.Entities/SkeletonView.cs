using solroFen.Studio.Core.Contract;

namespace solroFen.Studio.Web.Entities;

/// <summary>
/// A view whose content the web client defines (kanban, gantt, matrix, timeline, scheduler,
/// recurrence); the workflow only places it and names it.
/// </summary>
public abstract class SkeletonView : WebView
{
    protected SkeletonView(Core.Entities.Workflow.Workflow workflow) : base(workflow)
    {
        Size = new Size(250, 150);
    }
}
