/*
 * Reports a list column whose Attribute is null, declared with Severity.None.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
/// Validates the Columns of a List have an Attribute assigned.
/// </summary>
internal class ColumnsMustHaveAttributeRule : ValidationRule<Column>
{
    public override string Id => "SWF0004";
    public override Severity Severity => Severity.None;
    public override string PropertyName => "Attribute";

    protected override async Task<ValidationResult> EvaluateAsync(Column target, ValidationContext context)
    {
        await Task.Yield();
        // Only a null attribute is caught here; a column whose Attributes array is empty passes
        // this rule, and BoundClassShouldOwnColumnRule skips it as well.
        if (target.Attribute == null)
        {
            // The property message format takes no arguments, so only the column and list appear
            // in the detailed message.
            return new ValidationResult("")
            {
                Message = string.Format(Properties.Translations.ColumnMustHaveAttributeMessage, target, target.List),
                PropertyMessage = string.Format(Properties.Translations.ColumnMustHaveAttributePropertyMessage)
            };
        }
        return ValidationResult.ValidResult;
    }
}
