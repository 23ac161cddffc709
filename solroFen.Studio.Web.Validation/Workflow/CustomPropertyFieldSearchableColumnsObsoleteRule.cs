/*
 * Warns when a field's "searchableColumns" custom property is a string that parses as a JSON
 * array, and also names a "catalogColumns" property in the message when the field has one. Fix
 * does no work itself: it hands the field to the injected ReferencePickerPropertyFixer and starts
 * that asynchronous fix without awaiting it, so the field may change after Fix has returned.
 */
namespace solroFen.Studio.Web.Validation.Workflow
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using solroFen.Studio.Core.Contract.Extensions;
    using solroFen.Studio.Core.Entities;
    using solroFen.Studio.Core.Entities.Issues;
    using solroFen.Studio.Web.Entities;
    using Newtonsoft.Json.Linq;

    internal class CustomPropertyFieldSearchableColumnsObsoleteRule : ValidationRule<Field>
    {
        private readonly ReferencePickerPropertyFixer _fixer;

        public CustomPropertyFieldSearchableColumnsObsoleteRule(ReferencePickerPropertyFixer fixer)
        {
            _fixer = fixer;
        }

        public override string Id => "SWF0050";

        public override Severity Severity => Severity.Warning;

        public override string PropertyName => "searchableColumns";

        protected override async Task<ValidationResult> EvaluateAsync(Field target, ValidationContext context)
        {
            await Task.Yield();

            var customProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
            if (customProperty == null)
            {
                return ValidationResult.ValidResult;
            }

            var value = customProperty.Value as string;
            if (value == null)
            {
                return ValidationResult.ValidResult;
            }

            try
            {
                // The parse only proves the string is a JSON array; the result is discarded, and a
                // parse failure is caught below and treated as valid.
                _ = JArray.Parse(value);
                var customPropertyNames = new List<string>(new[] { PropertyName });
                var hasResCatalogColumnCustomProperties = false;
                // A field with both properties gets one combined message instead of the
                // single-property one.
                if (target.CustomProperties.Any(cp => cp.Name == "catalogColumns"))
                {
                    customPropertyNames.Add("catalogColumns");
                    // Sorting fixes the order, so the joined text reads "catalogColumns,
                    // searchableColumns".
                    customPropertyNames.Sort();
                    hasResCatalogColumnCustomProperties = true;
                }

                var customPropertyString = string.Join(", ", customPropertyNames);
                if (hasResCatalogColumnCustomProperties)
                {
                    return new ValidationResult
                    {
                        Message = string.Format(Properties.Translations.CustomPropertiesCanBeRemoved, target.Name, customPropertyString),
                        PropertyMessage = string.Format(Properties.Translations.CustomPropertiesAreObsolete, customPropertyString),
                    };
                }
                else
                {
                    return new ValidationResult
                    {
                        Message = string.Format(Properties.Translations.CustomPropertyCanBeRemoved, target.Name, PropertyName),
                        PropertyMessage = string.Format(Properties.Translations.CustomPropertyIsObsolete, PropertyName),
                    };
                }
            }
            catch (Exception)
            {
                // Besides invalid JSON or a non-array value, this also turns any exception thrown
                // while building the messages into a valid result.
                return ValidationResult.ValidResult;
            }
        }

        public override System.Action<Field> Fix => (target) =>
        {
            // Fix returns as soon as FixAsync has started, and the returned task is passed to
            // FireAndForget instead of being awaited.
            _fixer.FixAsync(target).FireAndForget();
        };
    }
}
