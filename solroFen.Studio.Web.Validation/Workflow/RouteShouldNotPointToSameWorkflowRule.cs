using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
/// Defines a validation rule that prevents a route from pointing to the same
/// workflow that contains the route.
/// </summary>
/// <remarks>A route that points to its own workflow effectively begins a new
/// instance of the same workflow rather than advancing or branching within the
/// existing one. This can consume additional server resources and leave the
/// session's initial workflow instance permanently stale in memory. Modelling
/// conventions indicate that this constitutes unintended workflow design, so the
/// rule flags such routes for correction.</remarks>
public class RouteShouldNotPointToSameWorkflowRule(IWebEdgeManager edgeManager, IWorkflowItemRemover remover, IRouteManager routeManager) : ValidationRule<Route>
{
    /// <inheritdoc />
    public override string Id => "SWF0029";
    
    /// <inheritdoc />
    public override Severity Severity => Severity.Info;

    /// <inheritdoc />
    public override string PropertyName => nameof(Route.Endpoint);

    /// <inheritdoc />
    protected override async Task<ValidationResult> EvaluateAsync(Route target, ValidationContext context)
    {
        await Task.Yield(); //Avoid sync overload ambiguity
        // The names are compared directly. A null workflow name never equals a named workflow, so
        // such routes pass.
        if (target.Endpoint != null && target.Endpoint.WorkflowName == target.Workflow.Name)
            return new ValidationResult(Translations.RouteShouldNotPointToSameWorkflowMessage)
            {
                Message = string.Format(Translations.RouteShouldNotPointToSameWorkflowMessage, target),
                PropertyMessage = string.Format(Translations.RouteShouldNotPointToSameWorkflowPropertyMessage, target)
            };
        return ValidationResult.ValidResult;
    }

    /// <inheritdoc/>
    public override Action<Route>? Fix => target =>
    {
        if (target.Endpoint == null)
            return;
        // The endpoint's view name is looked up only among the route's own workflow items, so the
        // fix can only target items in this workflow.
        WorkflowItem? destination = target.Workflow.Items.FirstOrDefault(i => i.Name == target.Endpoint.ViewName);
        if (destination == null)
            return;

        //If the endpoint names a tab and the destination is a tab bar, look for the tab with that name.
        //If no such tab exists, the fix is not applied.
        if (!string.IsNullOrEmpty(target.Endpoint.TabName))
        {
            // If the destination is not a tab bar, the tab name is ignored and the item found by
            // view name is kept. If it is a tab bar with no tab of that name, destination becomes
            // null and nothing changes.
            if (destination is TabBar dest)
                destination = dest.Tabs.FirstOrDefault(t => t.Name == target.Endpoint.TabName);
        }
        if (destination == null)
            return;

        // All edits below share one undo group, so a single undo reverts the whole conversion. The
        // group is opened only after every early return, so it is never left open by a skipped
        // fix.
        target.Workflow.UndoManager.StartGroup();
        //When the route is incoming edge only and no related data, just make it an edge.
        if (target.RouteMode == RouteMode.Incoming && target.CustomProperties.Count == 0)
        {
            // The edge list is copied before rewiring, because moving edge ends changes
            // IncomingEdges. The route is deleted only afterwards, once no edge points to it.
            target.IncomingEdges.OfType<WebEdge>().ToList().ForEach(e => edgeManager.SetEndItem(e, destination));
            remover.Remove(target);
        } else
        {
            //Otherwise, create the edge and remove only the endpoint.
            edgeManager.CreateEdge(target, destination);
            // Custom properties or an outgoing mode would be lost on removal, so the route is kept
            // and only its endpoint is cleared.
            routeManager.SetEndpoint(target, null);
        }
        target.Workflow.UndoManager.FinishGroup(Translations.ChangeRouteToEdge);
    };
}
