/*
 * Warns under MWF0007 on a switch action unless its subject is a Parameter, Self, or a complex
 * attribute with fewer than two chain elements.
 */
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
    internal class SwitchActionShouldHaveAttributeAnalyzer : Analyzer<SwitchAction>
    {
        public override string Id => "MWF0007";
        public override Severity Severity => Severity.Warning;

        public override string PropertyName => nameof(SwitchAction.AttributeOrSelfOrParameter);

        protected override async Task<ValidationResult> EvaluateAsync(SwitchAction target, EntityCache context)
        {
            await Task.Yield();

            switch (target.AttributeOrSelfOrParameter)
            {
                // A chain of two or more elements, such as a, b, falls through to the warning, as
                // does a null subject.
                case ComplexAttribute ca when ca.Attributes.Count() < 2:
                    return ValidationResult.ValidResult;
                case Parameter:
                case Self:
                    return ValidationResult.ValidResult;

            }

            // Reached by null, by longer chains and by any other subject type.
            return new ValidationResult(Id)
            {
                Message = string.Format(Translations.SwitchActionShouldHaveAttributeMessage, target),
                PropertyMessage = Translations.SwitchActionShouldHaveAttributePropertyMessage
            };
        }
    }
}
