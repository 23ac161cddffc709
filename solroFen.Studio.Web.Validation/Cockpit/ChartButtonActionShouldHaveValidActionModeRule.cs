/*
 * Restricts the action modes a chart button may use when its action executes, and reports error
 * SCP0029 for any mode outside the accepted set.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Cockpit;

internal class ChartButtonActionShouldHaveValidActionModeRule : ValidationRule<ChartButton>
{
    public override string Id => "SCP0029";

    public override Severity Severity => Severity.Error;

    public override string PropertyName => "ActionMode";

    protected override async Task<ValidationResult> EvaluateAsync(ChartButton target, ValidationContext context)
    {
        await Task.Yield();
        // Only Execute actions are checked. Route and other action types pass whatever their mode.
        if (target.Action.Type != ActionType.Execute)
        {
            return ValidationResult.ValidResult;
        }
        ActionMode mode = target.Action.ActionMode;
        // These four modes are the only ones accepted. Any other ActionMode value falls through to
        // the error, whose message is formatted with the button's name.
        if (mode == ActionMode.Log || mode == ActionMode.Request || mode == ActionMode.Cockpit || mode == ActionMode.NativeFunctionFromFormulaWithResultHandler)
        {
            return ValidationResult.ValidResult;
        }
        return new ValidationResult(Id) { Message = string.Format(Translations.ChartButtonActionModeNotValidMessage, target.Name), PropertyMessage = Translations.ActionModeNotValidPropertyMessage };
    }
}
