/*
 * Warns when a route sets values for attributes that the binding of its destination view does not
 * contain. A route with no endpoint uses the end of its first outgoing edge as the destination.
 * Otherwise the destination is the item the locator resolves from the endpoint. Only databound
 * destinations are compared, and any other destination passes.
 */
namespace solroFen.Studio.Web.Validation.Workflow;

using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Workflow;
using Entities;
using Web.Contract;
using Properties;
using System.Threading.Tasks;

internal class RouteDefaultValueAttributeShouldMatchEndpointBindingRule : ValidationRule<Route>
{
    private readonly IValidationContextViewLocator _locator;

    public RouteDefaultValueAttributeShouldMatchEndpointBindingRule(IValidationContextViewLocator locator)
    {
        _locator = locator;
    }

    public override string Id => "SWF0026";

    public override string PropertyName => nameof(Route.Setters);
    
    public override Severity Severity => Severity.Warning;

    protected override async Task<ValidationResult> EvaluateAsync(Route target, ValidationContext context)
    {
        await Task.Yield();

        // A route without setters has nothing to compare and passes early.
        if(!target.Setters.Any())
        {
            return ValidationResult.ValidResult;
        }

        WorkflowItem? endpointWorkflowItem = null;

        string endpointName = string.Empty;

        if (target.Endpoint is null)
        {
            endpointWorkflowItem = target.OutgoingEdges.FirstOrDefault()?.EndItem;
            endpointName = endpointWorkflowItem?.ToString();
        }
        else
        {
            // The as cast gives null when the located item is not a databound view, so such
            // endpoints pass.
            endpointWorkflowItem = await _locator.LocateItemAsync(target.Endpoint, new EntityCache(context.Entities), target.Project) as DataboundView;
            endpointName = target.Endpoint.ToString() ?? string.Empty;
        }

        if (endpointWorkflowItem is DataboundView databoundView)
        {
            foreach (var setter in target.Setters)
            {
                // Setters without an attribute are skipped. A view with no binding makes this
                // comparison null rather than false, so it passes too. The first mismatching
                // setter ends the loop and is the only one reported.
                if (setter.Attribute is not null && databoundView.Binding?.Attributes.Contains(setter.Attribute) == false)
                {
                    return new ValidationResult(string.Empty)
                    {
                        Message = string.Format(Translations.SetterOfRouteAttributeDoesNotMatchMessage, setter.Attribute, target, databoundView.Binding, endpointName, setter.Attribute.OwningClass),
                        PropertyMessage = string.Format(Translations.DefaultValueAttributeDoesNotMatchPropertyMessage, setter.Attribute, databoundView.Binding, endpointName, setter.Attribute.OwningClass)
                    };
                }
            }
        }

        return ValidationResult.ValidResult;
    }
}
