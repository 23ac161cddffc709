/*
 * Reports an error for any field that has no attribute assigned, and PropertyName ties the issue
 * to the Attribute property. The message names the field and its form, while the property message
 * takes no arguments.
 */
using System.Threading.Tasks;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;
using M = solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
    internal class FieldsMustHaveAttributeRule : ValidationRule<Field>
    {
        public override string Id => "MWF0006";
        public override Severity Severity => Severity.Error;
        public override string PropertyName => "Attribute";

        protected override async Task<ValidationResult> EvaluateAsync(Field target, ValidationContext context)
        {
            await Task.Yield();
            // Only a null reference fails; a field with any attribute object passes, whatever that
            // attribute holds.
            if (target.Attribute == null)
            {
                return new ValidationResult(Id)
                {
                    Message = string.Format(Translations.FieldMustHaveAttributeMessage, target, target.Form),
                    PropertyMessage = string.Format(Translations.FieldMustHaveAttributePropertyMessage)
                };
            }
            return ValidationResult.ValidResult;
        }
    }
}
