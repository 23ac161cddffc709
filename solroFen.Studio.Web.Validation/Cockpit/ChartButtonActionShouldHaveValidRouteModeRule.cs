/*
 * Rejects two route modes for chart buttons whose action routes, and reports error SCP0030. Unlike
 * the action mode rule, this one lists forbidden values, so every route mode not listed passes.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Cockpit;

internal class ChartButtonActionShouldHaveValidRouteModeRule : ValidationRule<ChartButton>
{
    public override string Id => "SCP0030";

    public override Severity Severity => Severity.Error;

    public override string PropertyName => "RouteMode";

    protected override async Task<ValidationResult> EvaluateAsync(ChartButton target, ValidationContext context)
    {
        await Task.Yield();
        if (target.Action.Type != ActionType.Route)
        {
            return ValidationResult.ValidResult;
        }
        RouteMode mode = target.Action.RouteMode;
        // IframeRender and LoadWorkflow are the rejected modes. The message carries the button's
        // name, and the property message is fixed.
        if (mode == RouteMode.IframeRender || mode == RouteMode.LoadWorkflow)
        {
            return new ValidationResult(Id) { Message = string.Format(Translations.ChartButtonRouteModeNotValidMessage, target.Name), PropertyMessage = Translations.RouteModeNotValidPropertyMessage };
        }
        return ValidationResult.ValidResult;
    }
}
