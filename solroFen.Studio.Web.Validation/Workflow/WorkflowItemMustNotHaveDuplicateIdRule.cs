/*
 * Reports an error when another item in the same workflow has the same Id, and its Fix assigns a
 * fresh GUID to the flagged item. The rule runs per item, so each member of a duplicate set is
 * flagged on its own.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Validation.Workflow
{
    internal class WorkflowItemMustNotHaveDuplicateIdRule : ValidationRule<WorkflowItem>
    {
        public override string Id => "SWF0022";

        public override string PropertyName => nameof(WorkflowItem.Id);

        public override Severity Severity => Severity.Error;

        protected override async Task<ValidationResult> EvaluateAsync(WorkflowItem target, ValidationContext context)
        {
            await Task.Yield();

            // Example: three items share Id "x"; each one is flagged, and its message names the
            // other two, because Except removes the item itself.
            var duplicates = target.Workflow.AllItems.Where(i => i.Id == target.Id).Except(new[] { target });
            if (duplicates.Any())
            {
                // The query is deferred, so it is evaluated once for Any and again here for the
                // names.
                var duplicateNames = string.Join(", ", duplicates.Select(d => d.Name));
                return new ValidationResult
                {
                    Message = string.Format(Properties.Translations.WorkflowItemMustNotHaveDuplicateIdMessage, target.Name, duplicateNames),
                    PropertyMessage = Properties.Translations.WorkflowItemMustNotHaveDuplicateIdPropertyMessage
                };
            }
            return ValidationResult.ValidResult;
        }

        public override Action<WorkflowItem>? Fix => target =>
            {
                // Only the flagged item changes; the new Id comes from Guid.NewGuid and so is
                // distinct from the others.
                target.Id = Guid.NewGuid().ToString();
            };
    }
}
