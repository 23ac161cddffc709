/*
 * Warns when an action view in a list-only mode (SelectOne, SelectMultiple, Add or Remove) can be
 * reached from views that are not lists. EvaluateAsync filters by mode, then GetOwningViews
 * follows incoming web edges backwards through intermediate items until it reaches web views.
 * Every non-List owner is named in the message. The visited list passed into the recursion is
 * shared, so a root already followed is not walked again.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
/// Rule that checks that list actions are only used in lists.
/// </summary>
/// <extends>solroFen.Studio.Core.Entities.Issues.ValidationRule(solroFen.Studio.Web.Entities.ActionView)</extends>
internal class ListActionsShouldHaveValidCommandRule : ValidationRule<ActionView>
{
    public override string Id => "SWF0035";

    public override Severity Severity => Severity.Warning;

    public override string PropertyName => "ActionMode";

    protected override async Task<ValidationResult> EvaluateAsync(ActionView target, ValidationContext context)
    {
        await Task.Yield();
        // Actions in any other mode are not list actions and pass without a graph walk.
        if (target.ActionMode is not (ActionMode.SelectOne or ActionMode.SelectMultiple or ActionMode.Add or ActionMode.Remove))
        {
            return ValidationResult.ValidResult;
        }

        // Lists are filtered out of the owners. Example: an action reached from list "Customers"
        // and form "Detail" is reported with "Detail" only, while an empty set passes.
        var owners = GetOwningViews(target, []).Where(o => o is not List).Distinct();
        if (owners.Any())
        {
            var ownersInLine = string.Join(", ", owners.Select(o => o.Name));
            return new ValidationResult("")
            {
                Message = string.Format(Translations.ListActionsShouldHaveValidCommandMessage, target.Name, ownersInLine),
                PropertyMessage = string.Format(Translations.ListActionsShouldHaveValidCommandPropertyMessage, ownersInLine)
            };
        }

        return ValidationResult.ValidResult;
    }

    private List<WebView> GetOwningViews(WorkflowItem target, List<WorkflowItem> visited)
    {
        var owners = new List<WebView>();
        // Finds the start item of each web edge in the workflow whose end item is the current
        // item.
        var incomingEdges = target.Workflow.AllItems.OfType<WebEdge>().Where(t => t.EndItem == target).Select(tr => tr.StartItem);
        foreach (var incomingEdge in incomingEdges)
        {
            // Null start items and roots already visited are skipped, which keeps cyclic edge
            // chains from looping.
            if (incomingEdge is null || visited.Contains(incomingEdge.Root))
            {
                continue;
            }
            // Reaching a web view root records it as an owner and stops that branch.
            if (incomingEdge.Root is WebView owner)
            {
                visited.Add(owner);
                owners.Add(owner);
            }
            else if (incomingEdge.Root is not null)
            {
                // A root that is not a web view is marked visited and searched backwards in turn
                // for the views feeding it.
                visited.Add(incomingEdge.Root);
                owners.AddRange(GetOwningViews(incomingEdge.Root, visited));
            }
        }

        return owners;
    }
}
