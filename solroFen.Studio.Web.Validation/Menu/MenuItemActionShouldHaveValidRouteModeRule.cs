/*
 * Returns a warning for route actions with a rejected route mode and ValidResult in every other
 * case.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using Translations = global::solroFen.Studio.Web.Validation.Properties.Translations;
namespace solroFen.Studio.Web.Validation.Menu
{
    /// <summary>
    /// For route actions, rejects RouteMode None and Redirect; every other route mode passes.
    /// </summary>
    internal class MenuItemActionShouldHaveValidRouteModeRule : ValidationRule<MenuItem>
    {
        public override string Id => "SMN0016";

        public override Severity Severity => Severity.Warning;

        /// <summary>
        /// nameof ties the issue to the RouteMode property, so renaming that property updates this
        /// name at compile time.
        /// </summary>
        public override string PropertyName => nameof(MenuItem.RouteMode);

        protected override async Task<ValidationResult> EvaluateAsync(MenuItem target, ValidationContext context)
        {
            // Yielding first means the check runs after control returns to the caller.
            await Task.Yield();
            // Non-route actions pass whatever RouteMode value they carry.
            if (target.Action.Type != ActionType.Route)
                return ValidationResult.ValidResult;

            switch (target.Action.RouteMode)
            {
                case RouteMode.None:
                    // Both rejected modes build the same result, formatted with target.Name;
                    // giving one mode its own text means editing only its case.
                    return new ValidationResult
                    {
                        Message = string.Format(Translations.MenuItemRouteModeNotValidMessage, target.Name),
                        PropertyMessage = Translations.RouteModeNotValidPropertyMessage
                    };
                case RouteMode.Redirect:
                    return new ValidationResult
                    {
                        Message = string.Format(Translations.MenuItemRouteModeNotValidMessage, target.Name),
                        PropertyMessage = Translations.RouteModeNotValidPropertyMessage
                    };
                // Unlike the action mode rule, unknown values pass here, so a new RouteMode is
                // accepted unless listed above.
                default:
                    // For example, a route action with any mode other than None or Redirect
                    // reaches this line.
                    return ValidationResult.ValidResult;
            }
        }
    }
}
