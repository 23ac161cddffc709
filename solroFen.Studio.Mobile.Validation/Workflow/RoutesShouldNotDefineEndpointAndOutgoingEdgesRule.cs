/*
 * Warns when a route has both an endpoint and an outgoing control edge. The same formatted text,
 * which names the route, serves as both the issue message and the property message.
 */
using System.Threading.Tasks;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
    public class RoutesShouldNotDefineEndpointAndOutgoingEdgesRule : ValidationRule<Route>
    {
        public override string Id => "MWF0002";
        public override Severity Severity => Severity.Warning;
        public override string PropertyName => "Endpoint";
        protected override async Task<ValidationResult> EvaluateAsync(Route target, ValidationContext context)
        {
            await Task.Yield();
            // Both must be set to be reported; a route with only one of the two, or neither,
            // passes.
            if (target.Endpoint != null && target.OutgoingControlEdge != null)
            {
                return new ValidationResult(Id)
                {
                    Message = string.Format(Translations.RouteShouldNotDefineEndpointAndOutgoingEdgesMessage, target),
                    PropertyMessage = string.Format(Translations.RouteShouldNotDefineEndpointAndOutgoingEdgesMessage, target)
                };
            }
            return ValidationResult.ValidResult;
        }
    }
}
