/*
 * Raises an information-level result when a form field's attribute is owned by a domain class
 * other than the form's binding class. The owning class comes from the first element of
 * Attribute.Attributes, and the comparison uses only the field's own form.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
/// Form fields bound to an attribute must use the form's own binding class.
/// This rule is strictly view-local and does not follow workflow edges across functions.
/// </summary>
internal class BoundClassShouldOwnFieldRule : ValidationRule<Field>
{
    public override string Id => "SWF0014";
    public override Severity Severity => Severity.Information;
    public override string PropertyName => "Attribute";

    protected override async Task<ValidationResult> EvaluateAsync(Field target, ValidationContext context)
    {
        await Task.Yield();

        // Fields without an attribute, or with an empty Attributes array, are not judged by this
        // rule and pass.
        if (target.Attribute == null || target.Attribute.Attributes.Length == 0)
        {
            return ValidationResult.ValidResult;
        }

        // Only the first attribute's owning class is compared, so the remaining entries are never
        // examined.
        solroFen.Studio.Core.Entities.Domain.DomainClass attributeClass = target.Attribute.Attributes[0].OwningClass;
        if (attributeClass != target.Form.Binding)
        {
            // Message receives attribute, field, form, binding class and owning class in that
            // order; PropertyMessage receives just the two classes being contrasted.
            return new ValidationResult("")
            {
                Message = string.Format(Properties.Translations.BoundClassShouldOwnFieldMessage,
                    target.Attribute,
                    target,
                    target.Form,
                    target.Form.Binding,
                    attributeClass),
                PropertyMessage = string.Format(Properties.Translations.BoundClassShouldOwnFieldPropertyMessage,
                    target.Form.Binding,
                    attributeClass)
            };
        }

        return ValidationResult.ValidResult;
    }
}
