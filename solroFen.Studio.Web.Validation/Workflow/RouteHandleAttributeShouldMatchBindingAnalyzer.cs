/*
 * Warns when a route in Handle mode names a handle attribute that the binding of some List leading
 * into it does not contain. The lists are the start items of web edges whose end item is the
 * route, taken from the route's own workflow. The names of all such lists are joined into the
 * message.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow;

internal class RouteHandleAttributeShouldMatchBindingAnalyzer : Analyzer<Route>
{
    public override string Id => "SWF0029";

    public override global::solroFen.Studio.Core.Entities.Issues.Severity Severity => global::solroFen.Studio.Core.Entities.Issues.Severity.Warning;

    public override string PropertyName => nameof(Route.HandleAttribute);

    protected override async Task<global::solroFen.Studio.Core.Entities.Issues.ValidationResult>
        EvaluateAsync(Route target, global::solroFen.Studio.Core.Entities.EntityCache context)
    {
        await Task.Yield();
        if (target.RouteMode != RouteMode.Handle)
        {
            return ValidationResult.ValidResult;
        }

        // A missing handle attribute passes here; RouteHandleAttributeShouldNotBeNullAnalyzer
        // reports that case.
        if (target.HandleAttribute == null)
        {
            return ValidationResult.ValidResult;
        }

        // A List with no binding counts as invalid, because the comparison is against true rather
        // than false. The query is lazy and runs again for Any and for the name join; for example,
        // lists Orders and Customers that both lack the attribute give the text "Orders,
        // Customers".
        var invalidHandleTargets = target.Workflow.AllItems
            .OfType<WebEdge>()
            .Where(t => t.EndItem == target)
            .Select(tr => tr.StartItem)
            .OfType<List>()
            .Where(l => l.Binding?.Attributes.Contains(target.HandleAttribute) != true);

        if (invalidHandleTargets.Any())
        {
            var invalidLists = string.Join(", ", invalidHandleTargets.Select(l => l.Name));
            
            return new ValidationResult
            {
                Message = string.Format(Translations.HandleAttributeShouldMatchBindingMessage,
                    target.HandleAttribute.Name, target.Name, invalidLists),
                PropertyMessage = string.Format(Translations.HandleAttributeShouldMatchBindingPropertyMessage,
                    invalidLists)
            };
        }

        return ValidationResult.ValidResult;
    }
}
