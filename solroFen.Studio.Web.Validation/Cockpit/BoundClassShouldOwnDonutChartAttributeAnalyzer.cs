using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Validation.Cockpit;

/// <summary>
/// Validates that if a donut char has an attribute all those attribute must by owned by the the same class as the donut char databinding.
/// </summary>
internal class BoundClassShouldOwnDonutChartAttributeAnalyzer : Analyzer<DonutChart>
{
    /// <inheritdoc/>
    public override string Id => "SCP0010";

    /// <inheritdoc/>
    public override Severity Severity => Severity.Error;

    /// <inheritdoc/>
    public override string PropertyName => nameof(DonutChart.Attribute);

    /// <inheritdoc/>
    protected override async Task<ValidationResult> EvaluateAsync(DonutChart target, EntityCache context)
    {
        await Task.Yield();

        // An unset attribute, or one with no attributes, has nothing to compare and passes.
        if (target.Attribute == null || target.Attribute.Attributes.Length == 0)
        {
            return ValidationResult.ValidResult;
        }

        // Only the first attribute in the path is compared with the chart binding, because that is
        // the one read straight from the bound class. Later entries belong to whatever classes the
        // path leads through.
        var attributeOwningClass = target.Attribute.Attributes[0].OwningClass;

        // This compares references, so an equal but separate class object would still be reported.
        if (attributeOwningClass != target.Binding)
        {
            return new ValidationResult("")
            {
                Message = string.Format(Properties.Translations.BoundClassShouldOwnDonutChartAttributeMessage, target.Attribute, target, target.Binding, attributeOwningClass),
                PropertyMessage = string.Format(Properties.Translations.BoundClassShouldOwnDonutChartAttributePropertyMessage, target.Binding, attributeOwningClass),
            };
        }

        return ValidationResult.ValidResult;
    }
}
