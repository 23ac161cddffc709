/*
 * Warns when a route's endpoint workflow name equals the name of the workflow that contains the
 * route. Its Fix delegate replaces such a route with direct links to the endpoint item in the same
 * workflow: it moves incoming control edges and same-named input data edges onto that item, then
 * removes the route, all inside one undo group.
 */
using System.Linq;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
	public class RoutesShouldNotPointToSameWorkflowAnalyzer : Analyzer<Route>
	{
		private readonly IControlEdgeManager _edgeManager;
		private readonly IDataEdgeManager _dataEdgeManager;
		private readonly IMobileWorkflowItemRemover _remover;
		private readonly IRouteManager _routeManager;

		public RoutesShouldNotPointToSameWorkflowAnalyzer(IControlEdgeManager edgeManager, IDataEdgeManager dataEdgeManager, IMobileWorkflowItemRemover remover, IRouteManager routeManager)
		{
			_edgeManager = edgeManager;
			_dataEdgeManager = dataEdgeManager;
			_remover = remover;
			_routeManager = routeManager;
		}

		public override string Id => "MWF0003";
		public override Severity Severity => Severity.Warning;

		public override string PropertyName => "Endpoint";
		public override Action<Route> Fix => target =>
		{
			// Without an endpoint, or when no item in this workflow has the endpoint's item name,
			// the delegate returns before any undo group is opened.
			if (target.Endpoint == null)
				return;
			var destination = target.Workflow.Items.OfType<MobileWorkflowItem>().FirstOrDefault(i => i.Name == target.Endpoint.ItemName);
			if (destination == null)
				return;
			target.Workflow.UndoManager.StartGroup();
			target.IncomingControlEdges.ToList().ForEach(e => _edgeManager.SetEndItem(e, destination));
			foreach (var input in target.Inputs)
			{
				// Inputs are paired by name; edges on an input with no same-named input on the
				// destination are not moved.
				var destinationInput = destination.Inputs.FirstOrDefault(i => i.Name == input.Name);
				if (destinationInput != null)
					input.IncomingDataEdges.ToList().ForEach(e => _dataEdgeManager.SetEndPort(e, destinationInput));
			}
			_remover.Remove(target);

			target.Workflow.UndoManager.FinishGroup(Translations.ChangeRouteToEdge);
		};
		protected override async Task<ValidationResult> EvaluateAsync(Route target, EntityCache context)
		{
			await Task.Yield();
			// Only names are compared; the route is formatted into both texts.
			if (target.Endpoint != null && target.Endpoint.WorkflowName == target.Workflow.Name)
				return new ValidationResult(string.Empty)
				{
					Message = string.Format(Translations.RouteShouldNotPointToSameWorkflowMessage, target),
					PropertyMessage = string.Format(Translations.RouteShouldNotPointToSameWorkflowPropertyMessage, target)
				};
			return ValidationResult.ValidResult;
		}
	}
}
