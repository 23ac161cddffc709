/*
 * Flags a menu item whose action is a route but has no endpoint, reporting a warning against the
 * Endpoint property with translated messages; every other item passes.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Validation.Properties;
using System.Threading.Tasks;

namespace solroFen.Studio.Web.Validation.Menu
{
    internal class RouteMenuItemActionShouldHaveRouteAnalyzer : Analyzer<Web.Entities.MenuItem>
    {
        public override string Id { get => "SMN0002"; }
        public override Severity Severity { get => Severity.Warning; }
        public override string PropertyName { get => "Endpoint"; }

        protected override async Task<ValidationResult> EvaluateAsync(Web.Entities.MenuItem target, EntityCache context)
        {
            // Forces the rest of the check to continue asynchronously, although the check itself
            // needs no awaiting.
            await Task.Yield();

            // A route action with any endpoint, or any non-route action, falls through to the
            // valid result.
            if(target.Action.Type == Web.Entities.ActionType.Route &&
                target.Action.Endpoint == null)
            {
                return new ValidationResult("")
                {
                    Message = string.Format(Translations.RouteActionShouldHaveRouteMessage, target.Name),
                    PropertyMessage = Translations.RouteActionShouldHaveRoutePropertyMessage
                };
            }
            return ValidationResult.ValidResult;
        }
    }
}
