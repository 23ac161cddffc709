/*
 * Warns under MWF0012 when a switch action's attribute chain has a second-to-last element whose
 * owning class differs from the switch's Class.
 */
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
    internal class BoundClassShouldOwnSwitchAttributeAnalyzer : Analyzer<SwitchAction>
    {
        public override string Id => "MWF0012";
        public override Severity Severity => Severity.Warning;

        public override string PropertyName => nameof(SwitchAction.AttributeOrSelfOrParameter);

        protected override async Task<ValidationResult> EvaluateAsync(SwitchAction target, EntityCache context)
        {
            await Task.Yield();


            var data = target.AttributeOrSelfOrParameter;

            // The second test casts null to ComplexAttribute so that type's equality operator, if
            // it defines one, decides; empty chains also pass.
            if (data == null || data == (ComplexAttribute)null || data.Attributes.Length == 0)
            {
                return ValidationResult.ValidResult;
            }


            // [^2] takes the second-to-last element; a one-element path has none, so nothing is taken.
            var attribute = data is not ComplexAttribute complexAttribute || complexAttribute.Attributes.Length < 2
                ? null
                : complexAttribute.Attributes[^2];
            // Values that are not ComplexAttribute and one-element chains give a null owner, which
            // skips the check below; for a three-element chain a, b, c the owner of b is compared.
            var attributeClass = attribute?.OwningClass;

            // A switch with no Class set is never reported.
            if (target.Class != null &&
                attributeClass != null &&
                attributeClass != target.Class)
            {
                return new ValidationResult(Id)
                {
                    Message = string.Format(Translations.BoundClassShouldOwnSwitchAttributeMessage, data, target, target.Class, attributeClass),
                    PropertyMessage = string.Format(Translations.BoundClassShouldOwnSwitchAttributePropertyMessage, target.Class, attributeClass)
                };
            }


            return ValidationResult.ValidResult;
        }
    }
}
