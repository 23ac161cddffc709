/*
 * Raises a warning on a route's Endpoint property when the route has both an endpoint and an
 * outgoing edge set. The check reads only those two members of the route and ignores the entity
 * cache.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow
{
    /// <summary>
    /// A route must either leave through its endpoint or through an outgoing edge, never both.
    /// </summary>
    public class RouteShouldNotDefineEndpointAndOutgoingEdgeAnalyzer : Analyzer<Route>
    {
        public override string Id => "SWF0025";

        public override Severity Severity => Severity.Warning;

        public override string PropertyName => nameof(Route.Endpoint);

        protected override async Task<ValidationResult> EvaluateAsync(Route target, EntityCache context)
        {
            // The yield makes the result complete asynchronously; the check itself does no awaited
            // work.
            await Task.Yield();

            // Either one alone, or neither, passes.
            if (target.Endpoint != null && target.OutgoingEdge != null)
            {
                // The route itself is the only format argument passed to both messages.
                return new ValidationResult(null)
                {
                    Message = string.Format(Translations.RouteShouldNotDefineEndpointAndOutgoingEdgesMessage, target),
                    PropertyMessage = string.Format(Translations.RouteShouldNotDefineEndpointAndOutgoingEdgesPropertyMessage, target)
                };
            }

            return ValidationResult.ValidResult;
        }
    }
}
