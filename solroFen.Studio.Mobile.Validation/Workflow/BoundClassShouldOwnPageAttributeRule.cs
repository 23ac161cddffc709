/*
 * Warns when the attribute list behind a wizard page is owned by a class other than the one the
 * page's wizard is bound to.
 */
using System.Threading.Tasks;

using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow;

internal class BoundClassShouldOwnPageAttributeRule : ValidationRule<Page>
{
    public override string Id => "MWF0019";

    public override Severity Severity => Severity.Warning;

    public override string PropertyName => "ChildList";

    protected override async Task<ValidationResult> EvaluateAsync(Page target, ValidationContext context)
    {
        await Task.Yield();

        // A missing child list or one with no attributes gives nothing to compare and is treated
        // as valid.
        if (target.ChildList is null || target.ChildList.Attributes.Length == 0)
        {
            return ValidationResult.ValidResult;
        }

        // Only the first attribute's owning class is compared with the wizard binding, so later
        // entries cannot raise this warning.
        var @class = target.ChildList.Attributes[0].OwningClass;

        if (@class != target.Wizard.Binding)
        {
            return new ValidationResult
            {
                Message = string.Format(Translations.BoundClassShouldOwnPageMessage, target.ChildList, target, target.Wizard, target.Wizard.Binding, @class),
                PropertyMessage = string.Format(Translations.BoundClassShouldOwnPagePropertyMessage, target.Wizard.Binding, @class)
            };
        }

        return ValidationResult.ValidResult;
    }
}
