/*
 * Reports an error for a route that sets both an endpoint and an outgoing control edge. A route
 * with only one of these, or neither, passes, and the issue is tied to the Endpoint property.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;
using solroFen.Studio.Mobile.Validation.Workflow;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
	public class RoutesShouldNotDefineEndpointAndOutgoingEdgesAnalyzer  : Analyzer<Route>
	{
		public override string Id => "MWF0002";
		public override Severity Severity => Severity.Error;

		public override string PropertyName => "Endpoint";
		protected override async Task<ValidationResult> EvaluateAsync(Route target, EntityCache context)
		{
			await Task.Yield();
			// Both must be non-null to flag; a route with an endpoint and no outgoing control edge
			// is valid.
			if(target.Endpoint != null && target.OutgoingControlEdge != null)
				return new ValidationResult(string.Empty)
				{
					Message = string.Format(Translations.RouteShouldNotDefineEndpointAndOutgoingEdgesMessage, target),
					PropertyMessage = string.Format(Translations.RouteShouldNotDefineEndpointAndOutgoingEdgesMessage, target)
				};
			return ValidationResult.ValidResult;
		}
	}
}
