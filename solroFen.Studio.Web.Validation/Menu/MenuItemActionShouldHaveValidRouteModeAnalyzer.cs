/*
 * Warns when a menu item's process action uses the inheritParentProject or namedProject route
 * mode. After one Task.Yield, EvaluateAsync returns ValidResult for other action types and for
 * other route modes, and otherwise returns a warning that names the item.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Menu
{
	internal class MenuItemActionShouldHaveValidRouteModeAnalyzer : Analyzer<MenuItem>
	{
		public override string Id => "SMN0012";

		public override Severity Severity => Severity.Warning;

		public override string PropertyName => nameof(MenuAction.RouteMode);

		/// <summary>
		/// The context argument is not used; only the action's type and route mode decide the
		/// outcome.
		/// </summary>
		protected override async Task<ValidationResult> EvaluateAsync(MenuItem target, EntityCache context)
		{
			await Task.Yield();
			// Applies to process actions only.
			if (target.Action.Type != ActionType.Process)
			{
				return ValidationResult.ValidResult;
			}
			RouteMode routeMode = target.Action.RouteMode;
			// Any mode other than inheritParentProject and namedProject passes; those two produce
			// the warning.
			if (routeMode != RouteMode.inheritParentProject && routeMode != RouteMode.namedProject)
			{
				return ValidationResult.ValidResult;
			}
			// The item name goes into the message only; the property message is passed through
			// unformatted.
			return new ValidationResult
			{
				Message = string.Format(Translations.MenuItemRouteModeNotValidMessage, target.Name),
				PropertyMessage = Translations.RouteModeNotValidPropertyMessage
			};
		}
	}
}
