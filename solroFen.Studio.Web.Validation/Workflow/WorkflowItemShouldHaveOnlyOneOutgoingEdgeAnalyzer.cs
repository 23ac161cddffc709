/*
 * Warns when more than one web edge in a workflow item's own workflow starts at that item, and
 * reports how many there are.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow;
internal class WorkflowItemShouldHaveOnlyOneOutgoingEdgeAnalyzer : Analyzer<WorkflowItem>
{
    public override string Id => "SWF0024";

    public override solroFen.Studio.Core.Entities.Issues.Severity Severity => solroFen.Studio.Core.Entities.Issues.Severity.Warning;

    public override string PropertyName => string.Empty;

    protected override async Task<ValidationResult> EvaluateAsync(WorkflowItem target, EntityCache context)
    {
        await Task.Yield();

        // Items whose Root is not a WebWorkflowItem always pass, so only web workflows are
        // checked.
        if (target.Root is not WebWorkflowItem)
        {
            return ValidationResult.ValidResult;
        }

        // Counts only WebEdge entries in Workflow.Items whose StartItem is this item. Two such
        // edges give 2 and a warning; zero or one passes.
        var usages = target.Workflow.Items.OfType<WebEdge>().Where(t => t.StartItem == target).Count();
        if (usages > 1)
        {
            return new ValidationResult("")
            {
                Message = string.Format(Translations.WorkflowItemShouldHaveOnlyOneOutgoingEdgeMessage, target, usages)
            };
        }

        return ValidationResult.ValidResult;
    }
}
