/*
 * Reports, at information level, a wizard page whose ChildList starts with an attribute owned by a
 * class other than the wizard's binding class. Only the page and its own wizard are consulted, and
 * the first element of ChildList.Attributes decides the owning class.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
/// Wizard page attributes must use the wizard's binding class.
/// This rule is strictly view-local and does not follow workflow edges across functions.
/// </summary>
internal class BoundClassShouldOwnPageAttributeRule : ValidationRule<Page>
{
    public override string Id => "SWF0016";
    public override Severity Severity => Severity.Information;
    public override string PropertyName => "ChildList";

    protected override async Task<ValidationResult> EvaluateAsync(Page target, ValidationContext context)
    {
        await Task.Yield();

        // A page with no ChildList, or one whose Attributes array is empty, has nothing to compare
        // and passes.
        if (target.ChildList == null || target.ChildList.Attributes.Length == 0)
        {
            return ValidationResult.ValidResult;
        }

        // Only the first attribute of ChildList decides the owning class; later entries are not
        // checked.
        var attributeClass = target.ChildList.Attributes[0].OwningClass;
        if (attributeClass != target.Wizard.Binding)
        {
            // The message arguments run ChildList, page, wizard, binding class and owning class,
            // and the translation's placeholders must follow that order.
            return new ValidationResult("")
            {
                Message = string.Format(Properties.Translations.BoundClassShouldOwnPageMessage,
                    target.ChildList,
                    target,
                    target.Wizard,
                    target.Wizard.Binding,
                    attributeClass),
                PropertyMessage = string.Format(Properties.Translations.BoundClassShouldOwnPagePropertyMessage,
                    target.Wizard.Binding,
                    attributeClass)
            };
        }

        return ValidationResult.ValidResult;
    }
}
