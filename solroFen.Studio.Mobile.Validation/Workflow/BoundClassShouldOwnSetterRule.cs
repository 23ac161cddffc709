/*
 * Warns when a setter assigns an attribute whose owning class differs from the class of the
 * attribute-value action that contains the setter.
 */
using System.Threading.Tasks;

using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow;

internal class BoundClassShouldOwnSetterRule : ValidationRule<Setter>
{
    public override string Id => "MWF0021";

    public override Severity Severity => Severity.Warning;

    public override string PropertyName => "Attribute";

    protected override async Task<ValidationResult> EvaluateAsync(Setter target, ValidationContext context)
    {
        await Task.Yield();

        // A setter without an attribute has nothing to check and passes.
        if (target.Attribute is null)
        {
            return ValidationResult.ValidResult;
        }

        // Unlike the list-based rules, the setter's attribute is a single item, so its own owning
        // class is used directly rather than a first array element.
        var @class = target.Attribute.OwningClass;

        if (@class != target.AttributeValueAction.Class)
        {
            return new ValidationResult
            {
                Message = string.Format(Translations.BoundClassShouldOwnSetterMessage, target.Attribute,
                    target, target.AttributeValueAction, target.AttributeValueAction.Class, @class),
                PropertyMessage = string.Format(Translations.BoundClassShouldOwnSetterPropertyMessage, target.AttributeValueAction.Class, @class)
            };
        }

        return ValidationResult.ValidResult;
    }
}
