using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;
using System.Linq;
using System.Threading.Tasks;


namespace solroFen.Studio.Web.Validation.Cockpit;

/// <summary>
/// Moves a boolean "isPrintable" custom property into the chart's IsPrintable field.
/// </summary>
internal class CustomPropertyChartIsPrintableObsoleteRule : ValidationRule<Chart>
{
    /// <summary>
    /// Gets the ID of the rule.
    /// </summary>
    public override string Id => "SCP0034";

    /// <summary>
    /// Gets the severity level of the rule.
    /// </summary>
    public override Severity Severity => Severity.Error;

    /// <summary>
    /// Gets the name of the property to validate.
    /// </summary>
    public override string PropertyName { get; } = "isPrintable";

    /// <summary>
    /// Asynchronously evaluates the specified chart for validation.
    /// </summary>
    /// <param name="target">The chart to evaluate.</param>
    /// <param name="context">The validation context.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains the validation result.</returns>
    protected override async Task<ValidationResult> EvaluateAsync(Chart target, ValidationContext context)
    {
        // Simulate some asynchronous work to ensure the method is truly awaited
        await Task.Yield();
        // Only the first property with this name is considered.
        var property = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
        if (property is null)
            return ValidationResult.ValidResult;

        // Values that are not a boolean, such as the string "true", are not flagged, because Fix
        // could not convert them.
        if (property.Value is not bool)
            return ValidationResult.ValidResult;

        return new(Id)
        {
            Message = string.Format(Translations.ChartCustomPropertyCanBeRemoved,
                                        target.Name,
                                        target.Cockpit.Name,
                                        PropertyName),
            PropertyMessage = string.Format(
                                    Translations.CustomPropertyIsObsolete,
                                    PropertyName)
        };
    }

    public override System.Action<Chart> Fix => target =>
    {
        var property = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
        if (property is null)
            return;

        // The same boolean check as in evaluation guards the assignment, so Fix never removes a
        // property it did not copy.
        if (property.Value is not bool isAllowMuliselection)
            return;
        target.IsPrintable = isAllowMuliselection;
        // The property is removed only after its value has been copied into IsPrintable.
        target.CustomProperties.Remove(property);
    };
}
