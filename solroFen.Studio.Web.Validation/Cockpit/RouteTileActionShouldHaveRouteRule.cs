/*
 * Flags a tile whose action is a route but has no endpoint, and reports an error on the Endpoint
 * property with the tile name in the message; every other tile passes.
 */
using System;
using System.Threading.Tasks;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Cockpit;

internal class RouteTileActionShouldHaveRouteRule : ValidationRule<Tile>
{
    public override string Id => "SCP0004";
    public override Severity Severity => Severity.Error;
    public override string PropertyName => "Endpoint";

    protected override async Task<ValidationResult> EvaluateAsync(Tile target, ValidationContext context)
    {
        // Yields once so that the otherwise synchronous check still completes as a real
        // asynchronous task.
        await Task.Yield();
        if (target.Action.Type == ActionType.Route && target.Action.Endpoint == null)
        {
            return new ValidationResult()
            {
                Message = string.Format(Translations.RouteActionShouldHaveRouteMessage, target.Name),
                PropertyMessage = Translations.RouteActionShouldHaveRoutePropertyMessage,
            };

        }

        return ValidationResult.ValidResult;
    }
}
