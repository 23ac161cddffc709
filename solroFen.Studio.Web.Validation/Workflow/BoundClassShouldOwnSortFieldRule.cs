/*
 * Reports, at information level, a list whose sort field is owned by a domain class other than the
 * list's own binding class. Unlike the column and field rules, SortField is compared directly
 * through its OwningClass, with no array of attributes in between.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
/// List sort fields must use the list's binding class.
/// This rule is strictly view-local and does not follow workflow edges across functions.
/// </summary>
internal class BoundClassShouldOwnSortFieldRule : ValidationRule<List>
{
    public override string Id => "SWF0012";
    public override Severity Severity => Severity.Information;
    public override string PropertyName => "SortField";

    protected override async Task<ValidationResult> EvaluateAsync(List target, ValidationContext context)
    {
        await Task.Yield();

        // A list without a sort field passes, since there is no owning class to compare.
        if (target.SortField == null)
        {
            return ValidationResult.ValidResult;
        }

        // SortField.OwningClass is read again for each message argument below.
        if (target.SortField.OwningClass != target.Binding)
        {
            // Message receives sort field, list, binding class and owning class; PropertyMessage
            // receives only the two classes.
            return new ValidationResult("")
            {
                Message = string.Format(Properties.Translations.BoundClassShouldOwnSortFieldMessage,
                    target.SortField,
                    target,
                    target.Binding,
                    target.SortField.OwningClass),
                PropertyMessage = string.Format(Properties.Translations.BoundClassShouldOwnSortFieldPropertyMessage,
                    target.Binding,
                    target.SortField.OwningClass)
            };
        }

        return ValidationResult.ValidResult;
    }
}
