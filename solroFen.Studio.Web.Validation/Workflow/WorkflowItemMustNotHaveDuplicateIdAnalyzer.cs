/*
 * Suggests a new Id when another item in the same workflow shares this item's Id, listing the
 * clashing items by name. The Fix replaces the target's Id with a fresh GUID string.
 */
namespace solroFen.Studio.Web.Validation.Workflow;

using System.Linq;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Validation.Properties;

internal class WorkflowItemMustNotHaveDuplicateIdAnalyzer : Analyzer<WorkflowItem>
{
    public override string Id => "SWF0019";

    public override string PropertyName => nameof(Id);

    public override Severity Severity => Severity.Suggestion;

    protected override async Task<ValidationResult> EvaluateAsync(WorkflowItem target, EntityCache context)
    {
        await Task.Yield();

        // The query is lazy, so it is evaluated again by Any and by the name join below.
        var duplicateItems = target.Workflow.AllItems
            .Where(i => i.Id == target.Id)
            .Except([target]);

        if (duplicateItems.Any())
        {
            // For example, two other items named Start and Review give Start, Review.
            var duplicateNames = string.Join(", ", duplicateItems.Select(d => d.Name));
            return new(Id)
            {
                Message = string.Format(Translations.WorkflowItemMustNotHaveDuplicateIdMessage, target.Name, duplicateNames),
                PropertyMessage = Translations.WorkflowItemMustNotHaveDuplicateIdPropertyMessage
            };
        }

        return ValidationResult.ValidResult;
    }

    public override Action<WorkflowItem> Fix => new(target => target.Id = Guid.NewGuid().ToString());
}
