/*
 * Raises an information-level result when a list column's attribute belongs to a domain class
 * other than the list's binding class. Only the column and its own list are compared, and the
 * first element of Attribute.Attributes decides the owning class.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
/// Columns bound to an attribute must use the list's binding class.
/// This rule is strictly view-local and does not follow workflow edges across functions.
/// </summary>
internal class BoundClassShouldOwnColumnRule : ValidationRule<Column>
{
    public override string Id => "SWF0013";
    public override Severity Severity => Severity.Information;
    public override string PropertyName => "Attribute";

    protected override async Task<ValidationResult> EvaluateAsync(Column target, ValidationContext context)
    {
        await Task.Yield();

        // A column with no attribute passes here, and so does one whose Attributes array is empty;
        // a missing attribute is reported by ColumnsMustHaveAttributeRule instead.
        if (target.Attribute == null || target.Attribute.Attributes.Length == 0)
        {
            return ValidationResult.ValidResult;
        }

        // Only the first entry of Attributes is checked, so any later entries are not examined and
        // may belong to any class.
        solroFen.Studio.Core.Entities.Domain.DomainClass attributeClass = target.Attribute.Attributes[0].OwningClass;
        if (attributeClass != target.List.Binding)
        {
            // Message gets five arguments (attribute, column, list, binding class, owning class),
            // so the translated format string must use matching placeholders.
            return new ValidationResult("")
            {
                Message = string.Format(Properties.Translations.BoundClassShouldOwnColumnMessage,
                    target.Attribute,
                    target,
                    target.List,
                    target.List.Binding,
                    attributeClass),
                PropertyMessage = string.Format(Properties.Translations.BoundClassShouldOwnColumnPropertyMessage,
                    target.List.Binding,
                    attributeClass)
            };
        }

        return ValidationResult.ValidResult;
    }
}
