using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Controls.Routes;

/// <summary>
/// A workflow file in the destination tree; its children are the items a route can point to.
/// </summary>
public class WorkflowNodeViewModel : NodeViewModel
{
    public override string Icon => "WorkflowFileIcon";

    /// <summary>
    /// The workflow node itself reports not valid; it groups its items.
    /// </summary>
    public override bool IsValid => false;

    public WorkflowNodeViewModel(Workflow workflow, Predicate<WorkflowItem> filter)
    {
        Name = workflow.Name;

        // Only route targets the filter accepts become children, kept in workflow item order.
        foreach (var item in workflow.Items.OfType<MobileRootWorkflowItem>().Where(i => i is IRouteTarget))
        {
            if (!filter(item))
                continue;

            Items.Add(new ItemNodeViewModel(item));
        }
    }
}
