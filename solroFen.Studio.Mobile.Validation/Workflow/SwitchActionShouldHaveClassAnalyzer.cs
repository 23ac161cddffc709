/*
 * Raises error MWF0006 on a switch action unless its subject is a Parameter, Self, or a complex
 * attribute with an owning class.
 */
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
    internal class SwitchActionShouldHaveClassAnalyzer : Analyzer<SwitchAction>
    {
        public override string Id => "MWF0006";
        public override Severity Severity => Severity.Error;

        public override string PropertyName => nameof(SwitchAction.AttributeOrSelfOrParameter);

        protected override async Task<ValidationResult> EvaluateAsync(SwitchAction target, EntityCache context)
        {
            await Task.Yield();

            switch (target.AttributeOrSelfOrParameter)
            {
                // A complex attribute counts only when its OwningClass is set, while a Parameter
                // or Self needs no class.
                case ComplexAttribute ca when ca.OwningClass != null:
                    return ValidationResult.ValidResult;
                case Parameter:
                case Self:
                    return ValidationResult.ValidResult;
                // Null subjects, complex attributes without an owning class and any other subject
                // type land here.
                default:
                    return new ValidationResult(Id)
                    {
                        Message = string.Format(Translations.SwitchActionShouldHaveClassMessage, target),
                        PropertyMessage = Translations.SwitchActionShouldHaveClassPropertyMessage
                    };
            }
        }
    }
}
