/*
 * Raises an Error for a default value whose Attribute is null and passes otherwise.
 */
using System.Threading.Tasks;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
/// Rule that checks that default values have an attribute.
/// </summary>
/// <extends>solroFen.Studio.Core.Entities.Issues.ValidationRule(solroFen.Studio.Web.Entities.DefaultValue)</extends>
internal class DefaultValuesMustHaveAttributeRule : ValidationRule<DefaultValue>
{
    public override string Id => "SWF0019";

    public override Severity Severity => Severity.Error;

    public override string PropertyName => "Attribute";

    protected override async Task<ValidationResult> EvaluateAsync(DefaultValue target, ValidationContext context)
    {
        // Yields once before the check so the caller gets control back first; the rest runs
        // synchronously.
        await Task.Yield();
        if (target.Attribute == null)
        {
            // The message formats the default value object itself, so the issue text comes from
            // that object's string conversion, not from a name property.
            return new ValidationResult("")
            {
                Message = string.Format(Translations.DefaultValueMustHaveAttributeMessage, target),
                PropertyMessage = string.Format(Translations.DefaultValueMustHaveAttributePropertyMessage)
            };
        }

        return ValidationResult.ValidResult;
    }
}
