/*
 * Flags charts with a boolean "isPrintable" custom property and moves its value into the chart's
 * IsPrintable setting, then removes the custom property. Values of any other type are not
 * reported, and the fix leaves them in place.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Cockpit;

internal class CustomPropertyChartIsPrintableObsoleteAnalyzer : Analyzer<Chart>
{
    public override string Id => "SCP0018";

    public override Severity Severity => Severity.Information;
    public override string PropertyName => "isPrintable";

    protected override async Task<ValidationResult> EvaluateAsync(Chart target, EntityCache context)
    {
        await Task.Yield();

        var customProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);

        if (customProperty == null)
        {
            return ValidationResult.ValidResult;
        }
        
        if (customProperty.Value is not bool)
        {
            return ValidationResult.ValidResult;
        }

        // The message names the chart, its cockpit and the property.
        return new ValidationResult(Id)
        {
            Message = string.Format(
                Translations.ChartCustomPropertyCanBeRemoved,
                target.Name,
                target.Cockpit.Name,
                PropertyName),
            PropertyMessage = string.Format(Translations.CustomPropertyIsObsolete, PropertyName)
        };
    }

    public override Action<Chart> Fix => target =>
    {
        var customProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
        if (customProperty == null)
        {
            return;
        }

        if (customProperty.Value is not bool isPrintable)
        {
            return;
        }

        // The value is copied before the property is removed, so a stored true or false ends up on
        // the chart itself.
        target.IsPrintable = isPrintable;

        target.CustomProperties.Remove(customProperty);
    };
}
