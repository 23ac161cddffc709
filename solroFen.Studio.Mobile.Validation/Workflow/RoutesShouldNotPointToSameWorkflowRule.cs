/*
 * Suggests a change when a route's endpoint names the very workflow the route belongs to, and
 * offers a fix that rewires the graph around it. The fix finds the endpoint's item in the same
 * workflow and moves every incoming control edge to end at that item. It then moves incoming data
 * edges to same-named inputs of that item and removes the route. These steps run between the undo
 * manager's StartGroup and FinishGroup calls.
 */
using System.Linq;
using System.Threading.Tasks;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;
using M = solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
    public class RoutesShouldNotPointToSameWorkflowRule : ValidationRule<Route>
    {
        /// <summary>
        /// These four collaborators are used only by Fix, not by the evaluation.
        /// </summary>
        private readonly IControlEdgeManager _edgeManager;
        private readonly IDataEdgeManager _dataEdgeManager;
        private readonly IMobileWorkflowItemRemover _remover;
        private readonly IRouteManager _routeManager;
        public RoutesShouldNotPointToSameWorkflowRule(IControlEdgeManager edgeManager, IDataEdgeManager dataEdgeManager, IMobileWorkflowItemRemover remover, IRouteManager routeManager)
        {
            _edgeManager = edgeManager;
            _dataEdgeManager = dataEdgeManager;
            _remover = remover;
            _routeManager = routeManager;
        }
        public override string Id => "MWF0003";
        public override Severity Severity => Severity.Suggestion;
        public override string PropertyName => "Endpoint";
        protected override async Task<ValidationResult> EvaluateAsync(Route target, ValidationContext context)
        {
            await Task.Yield();
            // Workflow names are compared exactly, and a route without an endpoint always passes.
            if (target.Endpoint != null && target.Endpoint.WorkflowName == target.Workflow.Name)
            {
                return new ValidationResult(Id)
                {
                    Message = string.Format(Translations.RouteShouldNotPointToSameWorkflowMessage, target),
                    PropertyMessage = string.Format(Translations.RouteShouldNotPointToSameWorkflowPropertyMessage, target)
                };
            }
            return ValidationResult.ValidResult;
        }
        public override System.Action<Route> Fix => target =>
        {
            if (target.Endpoint == null)
            {
                return;
            }
            // The item is looked up in the route's own workflow, so the fix does nothing and
            // leaves the route in place when no item there bears the endpoint's item name.
            var destination = target.Workflow.Items.OfType<M.MobileWorkflowItem>().FirstOrDefault(i => i.Name == target.Endpoint.ItemName);
            if (destination == null)
            {
                return;
            }
            target.Workflow.UndoManager.StartGroup();
            // The edges are copied into a list first, so that rewiring does not enumerate the
            // route's incoming edge collection directly while edges are moved off it.
            target.IncomingControlEdges.ToList().ForEach(e =>
            {
                _edgeManager.SetEndItem(e, destination);
            });
            foreach (var input in target.Inputs)
            {
                // Inputs are paired by name; an input with no same-named counterpart on the
                // destination keeps its incoming data edges unmoved.
                var destinationInput = destination.Inputs.FirstOrDefault(i => i.Name == input.Name);
                if (destinationInput != null)
                {
                    input.IncomingDataEdges.ToList().ForEach(e =>
                    {
                        _dataEdgeManager.SetEndPort(e, destinationInput);
                    });
                }
            }
            // Removal comes only after all edges have been redirected, and FinishGroup then closes
            // the group under the ChangeRouteToEdge label.
            _remover.Remove(target);
            target.Workflow.UndoManager.FinishGroup(Translations.ChangeRouteToEdge);
        };
    }
}
