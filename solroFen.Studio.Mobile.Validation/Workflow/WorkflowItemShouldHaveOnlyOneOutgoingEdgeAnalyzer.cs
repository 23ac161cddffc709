/*
 * Raises error MWF0010 on any mobile workflow item that has no outgoing control edge.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
    internal class WorkflowItemShouldHaveOnlyOneOutgoingEdgeAnalyzer : Analyzer<MobileWorkflowItem>
    {
        public override string Id => "MWF0010";
        public override Severity Severity => Severity.Error;

        protected override async Task<ValidationResult> EvaluateAsync(MobileWorkflowItem target, EntityCache context)
        {
            await Task.Yield();
            // The root-item case passes on the same condition as the general test below, so every
            // item is judged only on whether OutgoingControlEdge is set.
            if (target is MobileRootWorkflowItem {OutgoingControlEdge: not null})
            {
                return ValidationResult.ValidResult;
            }

            if (target.OutgoingControlEdge != null)
            {
                return ValidationResult.ValidResult;
            }

            // Only a missing edge is reported here, and the item is formatted into the message.
            return new ValidationResult(Id)
            {
                Message = string.Format(Translations.ItemHasNoOutgoingEdge, target),
                PropertyMessage = Translations.ItemHasNoOutgoingEdgePropertyMessage
            };
        }
    }
}
