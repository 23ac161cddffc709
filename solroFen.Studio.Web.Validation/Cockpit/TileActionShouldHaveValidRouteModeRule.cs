/*
 * Checks the route mode of route tiles: a route tile whose action uses the Custom or
 * EntityCreationAssociation route mode gets an error, while any other route mode passes, and so
 * does every non-route tile.
 */
using System.Threading.Tasks;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Cockpit;

internal class TileActionShouldHaveValidRouteModeRule : ValidationRule<Tile>
{
    public override string Id => "SCP0028";
    public override Severity Severity => Severity.Error;
    public override string PropertyName => "RouteMode";

    protected override async Task<ValidationResult> EvaluateAsync(Tile target, ValidationContext context)
    {
        await Task.Yield();

        if (target.Action.Type != ActionType.Route)
        {
            return ValidationResult.ValidResult;
        }

        // The negated pattern returns valid for every mode except these two, so only Custom and
        // EntityCreationAssociation fall through to the error.
        if (target.Action.RouteMode is not (RouteMode.Custom or RouteMode.EntityCreationAssociation))
        {
            return ValidationResult.ValidResult;
        }

        return new ValidationResult()
        {
            Message = string.Format(Translations.MenuItemRouteModeNotValidMessage, target.Name),
            PropertyMessage = Translations.RouteModeNotValidPropertyMessage,
        };
    }
}
