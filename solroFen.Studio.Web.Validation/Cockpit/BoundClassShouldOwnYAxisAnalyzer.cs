using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Validation.Cockpit;

/// <summary>
/// Validates that if a bar or line chart has a y axis, the complex attribute the y axis is bound to must
/// be owned by the same class as the bar or line chart itself is bound to.
/// </summary>
internal class BoundClassShouldOwnYAxisAnalyzer : Analyzer<NumericValueChart>
{
    /// <inheritdoc/>
    public override string Id => "SCP0012";

    /// <inheritdoc/>
    public override Severity Severity => Severity.Error;

    /// <inheritdoc/>
    public override string PropertyName => nameof(NumericValueChart.YAxis);

    /// <inheritdoc/>
    protected override async Task<ValidationResult> EvaluateAsync(NumericValueChart target, EntityCache context)
    {
        await Task.Yield();

        // An unset axis, or one with no attributes, passes.
        if (target.YAxis == null || target.YAxis.Attributes.Length == 0)
        {
            return ValidationResult.ValidResult;
        }

        // Only the first attribute of the path has to be owned by the chart's bound class; later
        // entries may belong to other classes.
        var attributeOwningClass = target.YAxis.Attributes[0].OwningClass;

        // This compares references, so an equal but separate class object would still be reported.
        if (attributeOwningClass != target.Binding)
        {
            return new ValidationResult("")
            {
                Message = string.Format(Properties.Translations.BoundClassShouldOwnYAxisMessage, target.YAxis, target, target.Binding, attributeOwningClass),
                PropertyMessage = string.Format(Properties.Translations.BoundClassShouldOwnYAxisPropertyMessage, target.Binding, attributeOwningClass),
            };
        }

        return ValidationResult.ValidResult;
    }
}
