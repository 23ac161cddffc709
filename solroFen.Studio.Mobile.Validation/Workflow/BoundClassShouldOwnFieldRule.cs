/*
 * Warns when the attribute shown by a form field is owned by a different class than the class the
 * field's form is bound to.
 */
using System.Threading.Tasks;

using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow;

internal class BoundClassShouldOwnFieldRule : ValidationRule<Field>
{
    public override string Id => "MWF0013";

    public override Severity Severity => Severity.Warning;

    public override string PropertyName => "Attribute";

    protected override async Task<ValidationResult> EvaluateAsync(Field target, ValidationContext context)
    {
        await Task.Yield();

        // A null attribute or an empty Attributes array leaves nothing to compare and counts as
        // valid.
        if (target.Attribute is null || target.Attribute.Attributes.Length == 0)
        {
            return ValidationResult.ValidResult;
        }

        // Only the first entry of Attributes decides the owning class. Later entries are never
        // compared with the form's binding.
        var @class = target.Attribute.Attributes[0].OwningClass;

        if (@class != target.Form.Binding)
        {
            return new ValidationResult
            {
                Message = string.Format(Translations.BoundClassShouldOwnFieldMessage, target.Attribute, target, target.Form, target.Form.Binding, @class),
                PropertyMessage = string.Format(Translations.BoundClassShouldOwnFieldPropertyMessage, target.Form.Binding, @class)
            };
        }

        return ValidationResult.ValidResult;
    }
}
