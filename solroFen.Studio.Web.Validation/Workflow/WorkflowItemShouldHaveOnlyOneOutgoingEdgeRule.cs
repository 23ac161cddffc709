/*
 * Warns when a workflow item whose root is a WebWorkflowItem is the start of more than one WebEdge
 * among the workflow's items.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Validation.Workflow
{
    internal class WorkflowItemShouldHaveOnlyOneOutgoingEdgeRule : ValidationRule<WorkflowItem>
    {
        public override string Id => "SWF0027";

        public override Severity Severity => Severity.Warning;

        /// <summary>
        /// Empty because the message concerns the item as a whole, so no property message is set.
        /// </summary>
        public override string PropertyName => string.Empty;

        protected override async Task<ValidationResult> EvaluateAsync(WorkflowItem target, ValidationContext context)
        {
            await Task.Yield();
            // Items with any other kind of root always pass.
            if (target.Root is WebWorkflowItem)
            {
                // Counts only WebEdge entries in Workflow.Items whose StartItem equals this item,
                // so incoming edges are not counted.
                var edges = target.Workflow.Items.OfType<WebEdge>().Count(t => t.StartItem == target);
                // Example: three outgoing edges give edges = 3, and that count appears in the
                // message.
                if (edges > 1)
                {
                    return new ValidationResult
                    {
                        Message = string.Format(Properties.Translations.WorkflowItemShouldHaveOnlyOneOutgoingEdgeMessage, target, edges)
                    };
                }
            }
            return ValidationResult.ValidResult;
        }
    }
}
