/*
 * Warns when an access-attribute action names an attribute that is not among the attributes of the
 * class the action is bound to. The check is skipped while either the class or the attribute is
 * unset.
 */
using System.Threading.Tasks;

using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow;

internal class AccessAttributeActionShouldHaveAttributeOfBoundClassRule : ValidationRule<AccessAttribute>
{
    public override string Id => "MWF0022";

    public override Severity Severity => Severity.Warning;

    public override string PropertyName => "Attribute";

    protected override async Task<ValidationResult> EvaluateAsync(AccessAttribute target, ValidationContext context)
    {
        // Yielding first makes the rest of the evaluation run as a continuation instead of
        // completing synchronously inside the caller.
        await Task.Yield();

        // With either side missing there is nothing to compare, so an incomplete action is not
        // reported by this rule.
        if (target.Class is null || target.Attribute is null)
        {
            return ValidationResult.ValidResult;
        }

        if (!target.Class.Attributes.Contains(target.Attribute))
        {
            return new ValidationResult
            {
                Message = string.Format(Translations.AccessAttributeMustHaveAttributeOfBoundClassMessage, target.Attribute, target),
                PropertyMessage = Translations.AccessAttributeMustHaveAttributeOfBoundClassPropertyMessage
            };
        }

        return ValidationResult.ValidResult;
    }
}
