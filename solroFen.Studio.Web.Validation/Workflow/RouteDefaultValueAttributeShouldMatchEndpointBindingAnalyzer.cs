/*
 * Warns when a route sets an attribute that is missing from the binding of the page the route
 * leads to. Without an endpoint, the destination is the end item of the route's first outgoing
 * edge. With an endpoint, the destination is whatever the locator resolves for that endpoint. Only
 * a DataboundView destination is checked. Setters are checked in order, and the first mismatch
 * ends the evaluation with a message, so a later mismatch appears only once the earlier one is
 * resolved.
 */
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow;

// Each attribute set by a Setter of the Route must also be specified in the Binding of the Endpoint page
internal class RouteDefaultValueAttributeShouldMatchEndpointBindingAnalyzer(
    IValidationContextViewLocator locator)
    : Analyzer<Route>
{
    public override string Id => "SWF0023";
    
    public override string PropertyName => nameof(Route.Setters);

    public override global::solroFen.Studio.Core.Entities.Issues.Severity Severity => global::solroFen.Studio.Core.Entities.Issues.Severity.Warning;

    protected override async Task<global::solroFen.Studio.Core.Entities.Issues.ValidationResult> EvaluateAsync(Route target,
        global::solroFen.Studio.Core.Entities.EntityCache context)
    {
        // Yielding first makes the evaluation finish asynchronously even when no lookup is
        // awaited.
        await Task.Yield();
        // With no setters there is nothing to compare, so the locator lookup is skipped.
        if (!target.Setters.Any())
        {
            return ValidationResult.ValidResult;
        }
        
        WorkflowItem routeTarget = null;
        var targetString = string.Empty;
        // Only the first outgoing edge is considered here, and targetString stays null when the
        // route has no outgoing edge.
        if (target.Endpoint == null)
        {
            routeTarget = target.OutgoingEdges.FirstOrDefault()?.EndItem;
            targetString = routeTarget?.ToString();
        }
        else
        {
            // A located item that is not a DataboundView becomes null here, and the type test
            // below then treats the route as having nothing to check.
            routeTarget = await locator.LocateItemAsync(target.Endpoint, context,
                target.Project) as DataboundView;
            targetString = target.Endpoint.ToString() ?? string.Empty;
        }
        
        if (routeTarget is DataboundView targetView)
        {
            foreach (var setter in target.Setters)
            {
                // A setter without an attribute has nothing to compare against the binding and is
                // skipped.
                if (setter.Attribute != null)
                {
                    // A view without a binding yields null rather than false here, so it raises no
                    // warning; only a binding that exists and lacks the attribute does.
                    if (targetView.Binding?.Attributes.Contains(setter.Attribute) == false)
                    {
                        var result = new ValidationResult
                        {
                            Message = string.Format(Translations.SetterOfRouteAttributeDoesNotMatchMessage,
                                setter.Attribute, target, targetView.Binding,
                                targetString, setter.Attribute.OwningClass)
                        };
                        
                        result.PropertyMessage =
                            string.Format(Translations.DefaultValueAttributeDoesNotMatchPropertyMessage,
                                setter.Attribute, 
                                targetView.Binding, targetString,
                                setter.Attribute.OwningClass);
                        return result;
                    }
                }
            }
        }
        
        return ValidationResult.ValidResult;
    }
}
