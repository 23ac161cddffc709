/*
 * Warns when the attribute list behind a tab is owned by a class other than the one its tab bar is
 * bound to.
 */
using System.Threading.Tasks;

using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow;

internal class BoundClassShouldOwnTabAttributeRule : ValidationRule<Tab>
{
    public override string Id => "MWF0014";

    public override Severity Severity => Severity.Warning;

    public override string PropertyName => "ChildList";

    protected override async Task<ValidationResult> EvaluateAsync(Tab target, ValidationContext context)
    {
        await Task.Yield();

        // A missing child list or an empty Attributes array is accepted without comparison.
        if (target.ChildList is null || target.ChildList.Attributes.Length == 0)
        {
            return ValidationResult.ValidResult;
        }

        // Only the first attribute's owning class is checked against the tab bar binding.
        var @class = target.ChildList.Attributes[0].OwningClass;

        if (@class != target.TabBar.Binding)
        {
            return new ValidationResult
            {
                Message = string.Format(Translations.BoundClassShouldOwnTabMessage, target.ChildList, target, target.TabBar, target.TabBar.Binding, @class),
                PropertyMessage = string.Format(Translations.BoundClassShouldOwnTabPropertyMessage, target.TabBar.Binding, @class)
            };
        }

        return ValidationResult.ValidResult;
    }
}
