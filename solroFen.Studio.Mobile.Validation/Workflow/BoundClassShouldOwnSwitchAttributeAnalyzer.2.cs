/*
 * Checks that the attribute a switch action branches on belongs to the class the switch is bound
 * to. EvaluateAsync takes the OwningClass of the first entry in the switch's Attributes array and
 * compares it with the action's Class. On a mismatch it returns a Workflow warning naming both
 * classes; a missing or empty attribute list passes.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow;

internal class BoundClassShouldOwnSwitchAttributeAnalyzer : Analyzer<SwitchOnAttributeAction>
{
    public override string Id => "MWF0015";

    public override Severity Severity => Severity.Warning;

    public override string PropertyName => nameof(SwitchOnAttributeAction.Attribute);

    protected override async Task<ValidationResult> EvaluateAsync(SwitchOnAttributeAction target, EntityCache context)
    {
        await Task.Yield();

        // Both a null Attribute and an empty Attributes array are treated as valid, so the index 0
        // access below never sees an empty array.
        if (target.Attribute == null || target.Attribute.Attributes.Length == 0)
        {
            return ValidationResult.ValidResult;
        }

        // Only the first element's owner is compared; later elements in Attributes are not
        // examined.
        var attributeClass = target.Attribute.Attributes[0].OwningClass;

        if (attributeClass != target.Class)
        {
            return new ValidationResult(nameof(Translations.Workflow))
            {
                Message = string.Format(
                    Translations.BoundClassShouldOwnSwitchAttributeMessage,
                    target.Attribute,
                    target,
                    target.Class,
                    attributeClass),
                PropertyMessage = string.Format(
                    Translations.BoundClassShouldOwnSwitchAttributePropertyMessage,
                    target.Class,
                    attributeClass)
            };
        }

        return ValidationResult.ValidResult;
    }
}
