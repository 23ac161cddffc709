/*
 * Flags donut charts with a boolean "useDisplayColor" custom property and offers to delete it.
 * Values that are not booleans are neither reported nor removed.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Cockpit;

internal class CustomPropertyDonutChartUseDisplayColorObsoleteAnalyzer : Analyzer<DonutChart>
{
    public override string Id => "SCP0025";

    public override Severity Severity => Severity.Information;

    public override string PropertyName => "useDisplayColor";

    protected override async Task<ValidationResult> EvaluateAsync(DonutChart target, EntityCache context)
    {
        await Task.Yield();

        var customProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);

        if (customProperty == null)
        {
            return ValidationResult.ValidResult;
        }
        
        // Only a boolean value counts as the obsolete form; a string such as "true" is not
        // reported.
        if (customProperty.Value is not bool)
        {
            return ValidationResult.ValidResult;
        }

        return new ValidationResult(Id)
        {
            Message = string.Format(
                Translations.CustomPropertyCanBeRemoved,
                target.Name,
                PropertyName),
            PropertyMessage = string.Format(Translations.CustomPropertyIsObsolete, PropertyName)
        };
    }

    public override Action<DonutChart> Fix => target =>
    {
        var customProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
        if (customProperty == null)
        {
            return;
        }

        if (customProperty.Value is not bool)
        {
            return;
        }

        // The stored value is discarded rather than copied to any chart setting; only the property
        // itself is deleted.
        target.CustomProperties.Remove(customProperty);
    };
}
