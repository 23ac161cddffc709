/*
 * Requires a menu item whose action routes to have an endpoint, and reports error SMN0002 when it
 * is missing.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Menu;

internal class RouteMenuItemActionShouldHaveRouteRule : ValidationRule<MenuItem>
{
    public override string Id => "SMN0002";

    public override Severity Severity => Severity.Error;

    public override string PropertyName => "Endpoint";

    protected override async Task<ValidationResult> EvaluateAsync(MenuItem target, ValidationContext context)
    {
        await Task.Yield();
        // Other action types pass even without an endpoint. The message is formatted with the menu
        // item's name, and the property message is fixed.
        if (target.Action.Type == ActionType.Route && target.Action.Endpoint == null)
        {
            return new ValidationResult(Id) { Message = string.Format(Translations.RouteActionShouldHaveRouteMessage, target.Name), PropertyMessage = Translations.RouteActionShouldHaveRoutePropertyMessage };
        }
        return ValidationResult.ValidResult;
    }
}
