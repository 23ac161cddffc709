/*
 * Reports an error when a route menu item that creates, copies or updates an entity points to a
 * view that is not a Wizard. Cheap checks on action type, route mode and endpoint run first, so
 * the injected view locator is only called for relevant items. The endpoint is resolved against
 * the entity cache and the item's project. An endpoint that cannot be resolved passes here.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;
using System.Threading.Tasks;

namespace solroFen.Studio.Web.Validation.Menu
{
    internal class MenuItemEntityCreationOnlyWithWizardAnalyzer(IValidationContextViewLocator viewLocator) : Analyzer<MenuItem>
    {
        public override string Id => "SMN0013";

        public override Severity Severity => Severity.Error;

        public override string PropertyName => "RouteMode";

        protected override async Task<ValidationResult> EvaluateAsync(MenuItem target, EntityCache context)
        {
            // Only these five entity route modes are checked, and the item must also have a Route
            // action and a non-null endpoint.
            if (target.Action.Type != ActionType.Route || target.RouteMode is not (RouteMode.CreateEntity or RouteMode.CopyEntity or RouteMode.UpdateEntity
                or RouteMode.UpdateEntityFixedParams or RouteMode.CopyEntityAndCustomizeName) || target.Endpoint == null)
            {
                return ValidationResult.ValidResult;
            }

            // This is the only awaited step, and it is reached only when every precondition above
            // holds.
            var item = await viewLocator.LocateItemAsync(target.Endpoint, context, target.Project);

            // An unresolvable endpoint is not reported by this rule.
            if (item == null)
            {
                return ValidationResult.ValidResult;
            }

            if (item is not Wizard)
            {
                return new ValidationResult(Id)
                {
                    Message = string.Format(Translations.MenuItemEntityCreationOnlyWithWizardMessage, target.Name),
                    PropertyMessage = string.Format(Translations.EntityCreationOnlyWithWizardPropertyMessage)
                };
            }
            return ValidationResult.ValidResult;
        }
    }
}
