using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;
using System.Threading.Tasks;

namespace solroFen.Studio.Web.Validation.Cockpit;

internal class DonutChartNeedsFilterRule : ValidationRule<DonutChart>
{
    /// <summary>
    /// Gets the ID of the rule.
    /// </summary>
    public override string Id => "SCP0003";

    /// <summary>
    /// Gets the name of the property to validate.
    /// </summary>
    public override string PropertyName { get; } = nameof(DonutChart.FilterFile);

    /// <summary>
    /// Gets the severity level of the rule.
    /// </summary>
    public override Severity Severity => Severity.Info;

    /// <summary>
    /// Asynchronously evaluates the specified chart for validation.
    /// </summary>
    /// <param name="target">The chart to evaluate.</param>
    /// <param name="context">The validation context.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains the validation result.</returns>
    protected override async Task<ValidationResult> EvaluateAsync(DonutChart target, ValidationContext context)
    {
        // Simulate some asynchronous work to ensure the method is truly awaited
        await Task.Yield();

        // An empty or whitespace-only filter file counts as missing; the finding is informational
        // only.
        if (string.IsNullOrWhiteSpace(target.FilterFile))
        {
            return new(Id)
            {
                Message = string.Format(Translations.ChartNeedsFilterMessage, target.Name),
                PropertyMessage = Translations.ChartNeedsFilterPropertyMessage
            };
        }

        return ValidationResult.ValidResult;
    }
}
