using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
/// Validates that a route does not define both an endpoint and an outgoing edge.
/// </summary>
/// <remarks>A route and its outgoing edge represent two alternative ways to transition to another view.
/// If a route defines an endpoint, it points directly to the target view (e.g., via a button or hyperlink),
/// while an outgoing edge represents the same transition through a control (e.g., a LinkButton).
/// Having both simultaneously is invalid because they conflict. This rule enforces mutual exclusivity between the two.</remarks>
public class RouteShouldNotDefineEndpointAndOutgoingEdgeRule : ValidationRule<Route>
{
    public override string Id => "SWF0028";
    public override Severity Severity => Severity.Error;
    public override string PropertyName => nameof(Route.Endpoint);
    protected override async Task<ValidationResult> EvaluateAsync(Route target, ValidationContext context)
    {
        await Task.Yield(); //Avoid sync overload ambiguity
        // Either an endpoint or an outgoing edge alone is allowed. A route with neither also
        // passes this rule.
        if (target.Endpoint != null && target.OutgoingEdge != null)
            return new ValidationResult(Translations.RouteShouldNotDefineEndpointAndOutgoingEdgesMessage)
            {
                Message = string.Format(Translations.RouteShouldNotDefineEndpointAndOutgoingEdgesMessage,target),
                PropertyMessage = string.Format(Translations.RouteShouldNotDefineEndpointAndOutgoingEdgesPropertyMessage,target)
            };
        return ValidationResult.ValidResult;
    }
}
