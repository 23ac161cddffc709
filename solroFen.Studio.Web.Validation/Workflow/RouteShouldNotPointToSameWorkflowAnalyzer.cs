/*
 * Suggests a change when a route's endpoint names the workflow the route already belongs to, and
 * supplies a fix. Evaluation compares workflow names only. The fix resolves the destination among
 * the workflow's items by view name, narrowing to a tab when one is named. Inside one undo group,
 * it then either re-points the route's incoming edges and removes the route, or draws an edge from
 * the route and clears its endpoint.
 */
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow
{
    public class RouteShouldNotPointToSameWorkflowAnalyzer(IWebEdgeManager edgeManager, IWorkflowItemRemover remover, IRouteManager routeManager) : Analyzer<Route>
    {
        private readonly IWebEdgeManager _edgeManager = edgeManager;

        private readonly IWorkflowItemRemover _remover = remover;

        private readonly IRouteManager _routeManager = routeManager;

        public override string Id => "SWF0026";

        public override Severity Severity => Severity.Suggestion;

        public override string PropertyName => nameof(Route.Endpoint);

        protected override async Task<ValidationResult> EvaluateAsync(Route target, EntityCache context)
        {
            await Task.Yield();

            // The message arguments are formatted from the route object itself, not from its name.
            if (target.Endpoint != null && target.Endpoint.WorkflowName == target.Workflow.Name)
            {
                return new ValidationResult(null)
                {
                    Message = string.Format(Translations.RouteShouldNotPointToSameWorkflowMessage, target),
                    PropertyMessage = string.Format(Translations.RouteShouldNotPointToSameWorkflowPropertyMessage, target)
                };
            }

            return ValidationResult.ValidResult;
        }

        public override Action<Route> Fix => new(target =>
        {
            if (target.Endpoint == null) return;

            // The view is found by exact name. If nothing matches, the fix does nothing and the
            // model is left unchanged.
            var destination = target.Workflow.Items.FirstOrDefault(i => i.Name == target.Endpoint.ViewName);
            if (destination == null) return;

            if (!string.IsNullOrEmpty(target.Endpoint.TabName))
            {
                if (destination is TabBar tabBar)
                {
                    // If the named tab is missing, destination becomes null and the fix stops
                    // below. A tab name on a view that is not a TabBar is ignored, and the view
                    // itself is used.
                    destination = tabBar.Tabs.FirstOrDefault(t => t.Name == target.Endpoint.TabName);
                }
            }

            if (destination == null) return;

            // Every early return happens before this point, so no empty undo group is opened. All
            // edits below undo as a single step.
            target.Workflow.UndoManager.StartGroup();

            // Only an edge-mode route with no custom properties is removed. ToList takes a
            // snapshot of the incoming edges before any of them is re-pointed.
            if (target.RouteMode == RouteMode.Edge && target.CustomProperties.Count == 0)
            {
                target.IncomingEdges.OfType<WebEdge>().ToList().ForEach(e => _edgeManager.SetEndItem(e, destination));
                _remover.Remove(target);
            }
            else
            {
                // Otherwise the route is kept, linked directly to the destination, and its
                // endpoint is cleared, so it no longer points into its own workflow.
                _edgeManager.CreateEdge(target, destination);
                _routeManager.SetEndpoint(target, null);
            }

            target.Workflow.UndoManager.FinishGroup(Translations.ChangeRouteToEdge);
        });
    }
}
