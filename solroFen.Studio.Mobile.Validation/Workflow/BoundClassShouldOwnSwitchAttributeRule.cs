/*
 * Warns when the attribute that a switch-on-attribute action branches on is owned by a class other
 * than the class the action itself is set to.
 */
using System.Threading.Tasks;

using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow;

internal class BoundClassShouldOwnSwitchAttributeRule : ValidationRule<SwitchOnAttributeAction>
{
    public override string Id => "MWF0015";

    public override Severity Severity => Severity.Warning;

    public override string PropertyName => "Attribute";

    protected override async Task<ValidationResult> EvaluateAsync(SwitchOnAttributeAction target, ValidationContext context)
    {
        await Task.Yield();

        // A null attribute or one with an empty Attributes array is accepted, since no owning
        // class can be read.
        if (target.Attribute is null || target.Attribute.Attributes.Length == 0)
        {
            return ValidationResult.ValidResult;
        }

        // Only the first entry determines the owning class that is compared with the action's
        // class.
        var @class = target.Attribute.Attributes[0].OwningClass;

        if (@class != target.Class)
        {
            return new ValidationResult
            {
                Message = string.Format(Translations.BoundClassShouldOwnSwitchAttributeMessage, target.Attribute, target, target.Class, @class),
                PropertyMessage = string.Format(Translations.BoundClassShouldOwnSwitchAttributePropertyMessage, target.Class, @class)
            };
        }

        return ValidationResult.ValidResult;
    }
}
