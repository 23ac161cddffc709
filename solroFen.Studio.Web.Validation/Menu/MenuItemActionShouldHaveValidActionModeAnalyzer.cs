/*
 * Warns when a menu item's internal action uses an action mode other than the four accepted ones.
 * EvaluateAsync yields once. It then returns ValidResult for non-internal actions and for accepted
 * modes, and otherwise returns a warning result that names the item.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Menu
{
	internal class MenuItemActionShouldHaveValidActionModeAnalyzer : Analyzer<MenuItem>
	{
		public override string Id => "SMN0001";

		public override Severity Severity => Severity.Warning;

		public override string PropertyName => nameof(MenuAction.ActionMode);

		/// <summary>
		/// The EntityCache context is not read; only the action's type and mode decide the result.
		/// </summary>
		protected override async Task<ValidationResult> EvaluateAsync(MenuItem target, EntityCache context)
		{
			await Task.Yield();
			// Applies to internal actions only.
			if (target.Action.Type != ActionType.Internal)
			{
				return ValidationResult.ValidResult;
			}
			ActionMode actionMode = target.Action.ActionMode;
			// CallMethod, CallClassMethod, CallMethodHandlingResult and OpenCustomPropertiesWindow
			// are the only accepted modes; every other mode warns.
			if (actionMode == ActionMode.CallMethod || actionMode == ActionMode.CallClassMethod || actionMode == ActionMode.CallMethodHandlingResult || actionMode == ActionMode.OpenCustomPropertiesWindow)
			{
				return ValidationResult.ValidResult;
			}
			// Only the message is formatted, with the item's name; the property message is used
			// without formatting.
			return new ValidationResult
			{
				Message = string.Format(Translations.MenuItemActionModeNotValidMessage, target.Name),
				PropertyMessage = Translations.ActionModeNotValidPropertyMessage
			};
		}
	}
}
