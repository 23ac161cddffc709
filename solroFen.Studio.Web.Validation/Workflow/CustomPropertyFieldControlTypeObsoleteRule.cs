/*
 * Warns when a field's "controlType" custom property is exactly "text" or "textarea", and supplies
 * a Fix that sets the field's ControlType from that value and removes the property. Fix also
 * handles a null value, which EvaluateAsync does not report, by setting Dropdown and removing the
 * property.
 */
namespace solroFen.Studio.Web.Validation.Workflow
{
    using System.Linq;
    using System.Threading.Tasks;
    using solroFen.Studio.Core.Entities;
    using solroFen.Studio.Core.Entities.Issues;
    using solroFen.Studio.Web.Entities;

    internal class CustomPropertyFieldControlTypeObsoleteRule : ValidationRule<Field>
    {
        /// <summary>
        /// These are the only values treated as obsolete, and matching is exact and case-sensitive.
        /// </summary>
        private static readonly string[] _fieldControlTypes = new string[] { "text", "textarea" };

        public override string Id => "SWF0006";

        public override Severity Severity => Severity.Warning;

        public override string PropertyName => "controlType";

        protected override async Task<ValidationResult> EvaluateAsync(Field target, ValidationContext context)
        {
            await Task.Yield();

            var customProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
            if (customProperty == null)
            {
                return ValidationResult.ValidResult;
            }

            // Only the first property named "controlType" is checked, and a null or unlisted value
            // counts as valid.
            if (_fieldControlTypes.Contains(customProperty.Value))
            {
                return new ValidationResult
                {
                    Message = string.Format(Properties.Translations.FieldCustomPropertyCanBeRemoved, target.Name, target.Parent?.Parent?.Name, PropertyName),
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

            // A property with a null value is dropped and the field is set to Dropdown.
            if (customProperty.Value == null)
            {
                target.ControlType = ControlType.Dropdown;
                target.CustomProperties.Remove(customProperty);
                return;
            }

            var value = customProperty.Value as string;
            // Any other string leaves both the field and the property as they are.
            if (value != null && _fieldControlTypes.Contains(value))
            {
                ControlType replacementControlType = GetControlType(value);
                target.ControlType = replacementControlType;
                target.CustomProperties.Remove(customProperty);
            }
        };

        /// <summary>
        /// Maps "text" to Text and "textarea" to TextArea, and any other string to Dropdown.
        /// </summary>
        private ControlType GetControlType(string rawValue)
        {
            return rawValue switch
            {
                "text" => ControlType.Text,
                "textarea" => ControlType.TextArea,
                _ => ControlType.Dropdown,
            };
        }
    }
}
