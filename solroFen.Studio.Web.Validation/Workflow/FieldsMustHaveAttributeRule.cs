/*
 * Raises an Error for a field whose Attribute is null and passes otherwise.
 */
using System.Threading.Tasks;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
/// Rule that checks that fields have an attribute.
/// </summary>
/// <extends>solroFen.Studio.Core.Entities.Issues.ValidationRule(solroFen.Studio.Web.Entities.Field)</extends>
internal class FieldsMustHaveAttributeRule : ValidationRule<Field>
{
    public override string Id => "SWF0003";

    public override Severity Severity => Severity.Error;

    public override string PropertyName => "Attribute";

    protected override async Task<ValidationResult> EvaluateAsync(Field target, ValidationContext context)
    {
        await Task.Yield();
        // Only null counts as missing. The message formats both the field and its Form, so the
        // issue text shows where the field sits.
        if (target.Attribute == null)
        {
            return new ValidationResult("")
            {
                Message = string.Format(Translations.FieldMustHaveAttributeMessage, target, target.Form),
                PropertyMessage = string.Format(Translations.FieldMustHaveAttributePropertyMessage)
            };
        }

        return ValidationResult.ValidResult;
    }
}
