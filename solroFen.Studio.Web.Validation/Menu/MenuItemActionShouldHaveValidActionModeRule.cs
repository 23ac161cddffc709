/*
 * Warns when a triggered menu action carries an action mode outside the accepted set.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using Translations = global::solroFen.Studio.Web.Validation.Properties.Translations;

namespace solroFen.Studio.Web.Validation.Menu
{
    /// <summary>
    /// For triggered actions, accepts only the modes None, ExecutionOnly, ExecutionWithValidation
    /// and ExecutionWithValidationWithRelations; non-triggered actions always pass.
    /// </summary>
    internal class MenuItemActionShouldHaveValidActionModeRule : ValidationRule<MenuItem>
    {
        public override string Id => "SMN0001";

        public override Severity Severity => Severity.Warning;

        public override string PropertyName => nameof(MenuAction.ActionMode);

        protected override async Task<ValidationResult> EvaluateAsync(MenuItem target, ValidationContext context)
        {
            await Task.Yield();
            // Only the action type decides whether the mode is checked at all.
            if (target.Action.Type != ActionType.Triggered)
                return ValidationResult.ValidResult;

            // Every accepted mode returns early, so any value not listed, including one added to
            // ActionMode later, falls through to the warning.
            switch (target.Action.ActionMode)
            {
                case ActionMode.None:
                case ActionMode.ExecutionOnly:
                case ActionMode.ExecutionWithValidation:
                case ActionMode.ExecutionWithValidationWithRelations:
                        return ValidationResult.ValidResult;
            }
            // The message names the item, while the property message is a fixed text with no
            // placeholders filled.
            return new ValidationResult
            {
                Message = string.Format(Translations.MenuItemActionModeNotValidMessage, target.Name),
                PropertyMessage = Translations.ActionModeNotValidPropertyMessage
            };
        }
    }
}
