/*
 * Validation rule that issues a warning when a mobile class has no linked domain class, naming the
 * class in its message and attaching a property message to that link.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using System;
using System.Threading.Tasks;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Domain
{
    internal class ClassExtensionShouldHaveClassRule : ValidationRule<MobileClass>
    {
        public override string Id => "MD0001";

        public override Severity Severity => Severity.Warning;

        /// <summary>
        /// The property message is attached to DomainClass, the property whose absence triggers the
        /// warning.
        /// </summary>
        public override string PropertyName => nameof(MobileClass.DomainClass);

        protected override async Task<ValidationResult> EvaluateAsync(MobileClass target, ValidationContext context)
        {
            // Yields once because the check itself awaits nothing, so the caller gets control back
            // before the result is produced.
            await Task.Yield();

            // Only a missing domain class fails; every other case returns the shared valid result
            // below.
            if (target.DomainClass is null)
            {
                return new ValidationResult("")
                {
                    Message = string.Format(Translations.ClassExtensionShouldHaveClassMessage, target.Name),
                    PropertyMessage = Translations.ClassExtensionShouldHaveClassPropertyMessage,
                };
            }
            return ValidationResult.ValidResult;
        }
    }
}
