/*
 * Flags an action view set to browse, edit, delete or run a custom command when it is reached from
 * a view that is not a list. EvaluateAsync first filters by mode. GetOwningViews then walks web
 * edges backwards from the action, stepping through roots that are not views until it reaches web
 * views. Every non-list view found is named in the warning.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow;

internal class ListActionsShouldHaveValidCommandAnalyzer : Analyzer<ActionView>
{
    public override string Id => "SWF0033";

    public override Severity Severity => Severity.Warning;

    public override string PropertyName => "ActionMode";

    protected override async Task<ValidationResult> EvaluateAsync(ActionView target, EntityCache context)
    {
        // Yields once so the check continues asynchronously; everything after this point runs
        // synchronously.
        await Task.Yield();

        // Modes other than these four fall outside this rule and pass at once.
        switch (target.ActionMode)
        {
            case ActionMode.Browse:
            case ActionMode.Edit:
            case ActionMode.Delete:
            case ActionMode.CustomCommand:
                break;
            default:
                return ValidationResult.ValidResult;
        }

        // Lists are excluded, so an action reached only from lists passes.
        var myViews = GetOwningViews(target, []).Distinct().Where(o => o is not List);
        if (myViews.Any())
            return new ValidationResult(Id)
            {
                Message = string.Format(Translations.ListActionsShouldHaveValidCommandMessage, target.Name, string.Join(", ", myViews.Select(o => o.Name))),
                PropertyMessage = string.Format(Translations.ListActionsShouldHaveValidCommandPropertyMessage, string.Join(", ", myViews.Select(o => o.Name)))
            };

        return ValidationResult.ValidResult;
    }

    /// <summary>
    /// visited holds the roots already seen and is shared through the recursion, so a cycle of
    /// edges between roots ends instead of looping, and each view is returned at most once per call
    /// tree.
    /// </summary>
    private List<WebView> GetOwningViews(WorkflowItem target, List<WorkflowItem> visited)
    {
        var result = new List<WebView>();

        foreach (var i in target.Workflow.AllItems.OfType<WebEdge>().Where(t => t.EndItem == target).Select(t => t.StartItem))
            if (i is not null && !visited.Contains(i.Root))
            {
                if (i.Root is WebView view)
                {
                    visited.Add(view);
                    result.Add(view);
                }
                else if (i.Root is not null)
                {
                    visited.Add(i.Root);
                    result.AddRange(GetOwningViews(i.Root, visited));
                }
            }

        return result;
    }
}
