using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;
using System.Linq;
using System.Threading.Tasks;

namespace solroFen.Studio.Web.Validation.Cockpit;

internal class CustomPropertyWidgetWidthObsoleteRule : ValidationRule<Widget>
{
    /// <summary>
    /// Gets the ID of the rule.
    /// </summary>
    public override string Id => "SCP0002";

    /// <summary>
    /// Gets the severity level of the rule.
    /// </summary>
    public override Severity Severity => Severity.Error;

    /// <summary>
    /// Gets the name of the property to validate.
    /// </summary>
    public override string PropertyName { get; } = "width";

    /// <summary>
    /// The array order defines the width units: a value's position plus one becomes Widget.Width,
    /// covering 1 to 6.
    /// </summary>
    private static readonly string[] _widths = ["146px", "278px", "410px", "542px", "674px", "820px"];

    /// <summary>
    /// Asynchronously evaluates the widget target against the specified validation context.
    /// </summary>
    /// <param name="target">The widget target to evaluate.</param>
    /// <param name="context">The validation context.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains the validation result.</returns>
    protected override async Task<ValidationResult> EvaluateAsync(Widget target, ValidationContext context)
    {
        // Simulate some asynchronous work to ensure the method is truly awaited
        await Task.Yield();
        var property = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
        if (property is null)
            return ValidationResult.ValidResult;

        // Values outside this list are not flagged and remain custom properties.
        if (_widths.Contains(property.Value))
        {
            return new(Id)
            {
                Message = string.Format(Translations.WidgetCustomPropertyCanBeRemoved, target.Name, PropertyName),
                PropertyMessage = string.Format(Translations.CustomPropertyIsObsolete, PropertyName)
            };
        }
        else
        {
            return ValidationResult.ValidResult;
        }
    }

    public override System.Action<Widget> Fix => target =>
    {
        var property = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
        if (property is null)
            return;

        if (_widths.Contains(property.Value))
        {
            // For example "410px" is at index 2, so Width becomes 3; the property is removed only
            // after Width is set.
            target.Width = System.Array.IndexOf(_widths, property.Value) + 1;
            target.CustomProperties.Remove(property);
        }
    };
}
