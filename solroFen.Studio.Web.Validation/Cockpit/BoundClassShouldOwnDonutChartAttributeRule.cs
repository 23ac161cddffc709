/*
 * Checks that a donut chart's attribute belongs to the class the chart is bound to, and reports
 * error SCP0010 when it does not. Only the owning class of the first entry in the attribute's
 * Attributes is compared with the chart's Binding. A chart bound to class A whose attribute starts
 * at a member of class B therefore fails, and both classes are passed to the messages.
 */
using solroFen.Studio.Core.Entities.Classes;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Cockpit;

internal class BoundClassShouldOwnDonutChartAttributeRule : ValidationRule<DonutChart>
{
    public override string Id => "SCP0010";

    public override Severity Severity => Severity.Error;

    public override string PropertyName => nameof(DonutChart.Attribute);

    protected override async Task<ValidationResult> EvaluateAsync(DonutChart target, ValidationContext context)
    {
        // Yields once, so the rest of the check runs as a continuation instead of completing
        // synchronously for the caller.
        await Task.Yield();
        // An unset attribute, or one with no entries, passes here, which also keeps the index
        // below in range.
        if (target.Attribute == null || target.Attribute.Attributes.Length == 0)
        {
            return ValidationResult.ValidResult;
        }
        solroFen.Studio.Core.Entities.Domain.DomainClass attClass = target.Attribute.Attributes[0].OwningClass;
        if (attClass != target.Binding)
        {
            return new ValidationResult(Id)
            {
                Message = string.Format(Translations.BoundClassShouldOwnDonutChartAttributeMessage, target.Attribute, target, target.Binding, attClass),
                PropertyMessage = string.Format(Translations.BoundClassShouldOwnDonutChartAttributePropertyMessage, target.Binding, attClass)
            };
        }
        return ValidationResult.ValidResult;
    }
}
