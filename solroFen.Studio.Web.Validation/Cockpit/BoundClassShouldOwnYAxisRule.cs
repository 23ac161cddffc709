/*
 * Applies the same ownership check to the Y axis of a numeric value chart, and reports error
 * SCP0012 when the first entry of YAxis.Attributes belongs to a class other than the chart's
 * Binding. It runs separately from the X axis rule, so a chart with both axes on a foreign class
 * gets two results.
 */
using solroFen.Studio.Core.Entities.Classes;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Cockpit;

internal class BoundClassShouldOwnYAxisRule : ValidationRule<NumericValueChart>
{
    public override string Id => "SCP0012";

    public override Severity Severity => Severity.Error;

    public override string PropertyName => nameof(NumericValueChart.YAxis);

    protected override async Task<ValidationResult> EvaluateAsync(NumericValueChart target, ValidationContext context)
    {
        await Task.Yield();
        // No Y axis, or an empty attribute list, means nothing to compare, so the result is valid.
        if (target.YAxis == null || target.YAxis.Attributes.Length == 0)
        {
            return ValidationResult.ValidResult;
        }
        solroFen.Studio.Core.Entities.Domain.DomainClass attClass = target.YAxis.Attributes[0].OwningClass;
        if (attClass != target.Binding)
        {
            return new ValidationResult(Id)
            {
                Message = string.Format(Translations.BoundClassShouldOwnYAxisMessage, target.YAxis, target, target.Binding, attClass),
                PropertyMessage = string.Format(Translations.BoundClassShouldOwnYAxisPropertyMessage, target.Binding, attClass)
            };
        }
        return ValidationResult.ValidResult;
    }
}
