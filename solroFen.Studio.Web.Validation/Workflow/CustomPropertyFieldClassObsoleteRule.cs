/*
 * Warns when a field's "class" custom property holds a string beginning with "col-lg-", and
 * supplies a Fix that turns that suffix into the field's Width. EvaluateAsync and Fix repeat the
 * same lookup on the first property named "class", but only Fix checks the number, so a value such
 * as "col-lg-x" is reported yet left untouched by Fix.
 */
namespace solroFen.Studio.Web.Validation.Workflow
{
    using System.Linq;
    using System.Threading.Tasks;
    using solroFen.Studio.Core.Entities;
    using solroFen.Studio.Core.Entities.Issues;
    using solroFen.Studio.Web.Entities;

    internal class CustomPropertyFieldClassObsoleteRule : ValidationRule<Field>
    {
        public override string Id => "SWF0005";

        public override Severity Severity => Severity.Warning;

        public override string PropertyName => "class";

        protected override async Task<ValidationResult> EvaluateAsync(Field target, ValidationContext context)
        {
            // Task.Yield makes the method hand back an incomplete task before the synchronous
            // checks below run.
            await Task.Yield();

            var customProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
            if (customProperty == null)
            {
                return ValidationResult.ValidResult;
            }

            // Non-string values, including null, count as valid.
            var value = customProperty.Value as string;
            if (value == null)
            {
                return ValidationResult.ValidResult;
            }

            if (value.StartsWith("col-lg-"))
            {
                // The message receives the field name, the name of the field's grandparent (null
                // if either parent is missing) and the property name.
                return new ValidationResult
                {
                    Message = string.Format(Properties.Translations.CustomPropertyCanBeRemoved, target.Name, target.Parent?.Parent?.Name, PropertyName),
                    PropertyMessage = string.Format(Properties.Translations.CustomPropertyIsObsolete, PropertyName),
                };
            }

            return ValidationResult.ValidResult;
        }

        public override System.Action<Field> Fix => (target) =>
        {
            var customProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
            if (customProperty == null)
            {
                return;
            }

            var value = customProperty.Value as string;
            if (value == null)
            {
                return;
            }

            if (value.StartsWith("col-lg-"))
            {
                // Slicing drops the seven characters of "col-lg-": "col-lg-6" gives 6, so Width
                // becomes 6 and the property is removed, while "col-lg-" or "col-lg-13" fails the
                // check and nothing changes.
                var numAsString = value[7..];
                if (int.TryParse(numAsString, out var num) && num >= 1 && num <= 12)
                {
                    target.Width = num;
                    target.CustomProperties.Remove(customProperty);
                }
            }
        };
    }
}
