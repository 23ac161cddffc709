/*
 * Warns when a route in Edit or Handle mode can be reached from a view that is not a List.
 * GetOwningViews walks backwards from the route along web edges. For each edge's start item, it
 * collects the item's root when that root is a WebView and otherwise recurses upward from the
 * root. The names of all non-List views found are joined into the message.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow;

// Validations, which only warn for now, until we decide what work is necessary to do to ensure they succeed for existing data
internal class RouteModesShouldHaveValidModeAnalyzer : Analyzer<Route>
{
    public override string Id => "SWF0011";

    public override global::solroFen.Studio.Core.Entities.Issues.Severity Severity => global::solroFen.Studio.Core.Entities.Issues.Severity.Warning;

    public override string PropertyName => nameof(Route.RouteMode);

    protected override async Task<global::solroFen.Studio.Core.Entities.Issues.ValidationResult> EvaluateAsync(Route target,
   global::solroFen.Studio.Core.Entities.EntityCache context)
    {
        await Task.Yield();
        if (target.RouteMode is RouteMode.Edit or RouteMode.Handle)
        {
            // A fresh visited list is created for each evaluation and shared through the whole
            // recursive walk.
            var invalidChildren = GetOwningViews(target, [])
                .Where(o => o is not List);
            if (invalidChildren.Any())
            {
                var invalidChildrenList = string.Join(", ", invalidChildren.Select(s => s.Name));
                return new ValidationResult
                {
                    Message = string.Format(Translations.RouteModesShouldHaveValidModeMessage, target.Name,
                        invalidChildrenList),
                    PropertyMessage = string.Format(Translations.RouteModesShouldHaveValidModePropertyMessage,
                        invalidChildrenList)
                };
            }
        }

        return ValidationResult.ValidResult;
    }

    /// <summary>
    /// Returns views in discovery order. A view reached by several paths is added only once,
    /// because it is recorded in visited, and a start item with a null root is skipped. Example:
    /// for a route entered from inside a Wizard whose own incoming edge starts in a view named
    /// Details, the result is that Details view.
    /// </summary>
    private List<WebView> GetOwningViews(WorkflowItem target, List<WorkflowItem> visited)
    {
        List<WebView> views = [];
        
        // Holds the start items of edges ending at target, that is, the steps that lead into it.
        var outgoingEdges = target.Workflow.AllItems.OfType<WebEdge>().Where(t => t.EndItem == target).Select(tr => tr.StartItem);
        foreach (var edge in outgoingEdges)
        {
            if (edge == null || visited.Contains(edge.Root))
            {
                continue;
            }
            
            // If we found a view, no need to go upwards from the edge
            if (edge.Root is WebView view)
            {
                visited.Add(view);
                views.Add(view);
            }
            else
            {
                // Otherwise it might be a wizard (unlikely, but possible)
                if (edge.Root is not null)
                {
                    // Recording the root before recursing stops a cycle between workflow items
                    // from recursing forever.
                    visited.Add(edge.Root);
                    views.AddRange(GetOwningViews(edge.Root, visited));
                }
            }
        }

        return views;
    }
} 
