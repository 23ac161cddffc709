/*
 * Checks that a setter's bound attribute belongs to the same class as the action that owns the
 * setter. EvaluateAsync compares the attribute's OwningClass with the Class of the setter's
 * AttributeValueAction. When the two differ, it returns a Workflow warning whose messages name
 * both classes; a setter with no attribute passes.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow;

internal class BoundClassShouldOwnSetterAnalyzer : Analyzer<Setter>
{
    public override string Id => "MWF0021";

    public override Severity Severity => Severity.Warning;

    public override string PropertyName => nameof(Setter.Attribute);

    protected override async Task<ValidationResult> EvaluateAsync(Setter target, EntityCache context)
    {
        // Nothing here is awaited, so Task.Yield makes the rest of the method run as a
        // continuation instead of completing synchronously.
        await Task.Yield();

        // With no attribute bound there is no owning class to compare, so the setter is accepted.
        if (target.Attribute == null)
        {
            return ValidationResult.ValidResult;
        }

        var attributeClass = target.Attribute.OwningClass;

        // The classes are compared with the != operator on the two class values.
        if (target.AttributeValueAction.Class != attributeClass)
        {
            // Message gets five format arguments (attribute, setter, action, action class,
            // attribute class); PropertyMessage gets only the two classes.
            return new ValidationResult(nameof(Translations.Workflow))
            {
                Message = string.Format(
                    Translations.BoundClassShouldOwnSetterMessage,
                    target.Attribute,
                    target,
                    target.AttributeValueAction,
                    target.AttributeValueAction.Class,
                    attributeClass),
                PropertyMessage = string.Format(
                    Translations.BoundClassShouldOwnSetterPropertyMessage,
                    target.AttributeValueAction.Class,
                    attributeClass)
            };
        }

        return ValidationResult.ValidResult;
    }
}
