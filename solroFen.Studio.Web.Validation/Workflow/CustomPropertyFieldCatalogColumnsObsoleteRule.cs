/*
 * Flags a form field whose 'catalogColumns' custom property still holds a JSON array, at
 * information severity, and delegates the removal to ReferencePickerPropertyFixer. It works the
 * same way as the column rule but targets Field. When 'searchableColumns' is also present, the
 * messages name both properties in sorted order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;
using Newtonsoft.Json.Linq;

namespace solroFen.Studio.Web.Validation.Workflow
{
    /// <summary>
    /// Migration: remove obsolete 'catalogColumns' CustomProperty from form fields.
    /// </summary>
    internal class CustomPropertyFieldCatalogColumnsObsoleteRule : ValidationRule<Field>
    {
        /// <summary>
        /// The field is passed to this fixer in Fix; evaluation never calls it.
        /// </summary>
        private readonly ReferencePickerPropertyFixer _fixer;

        public CustomPropertyFieldCatalogColumnsObsoleteRule(ReferencePickerPropertyFixer fixer)
        {
            _fixer = fixer;
        }

        public override string Id => "SWF0049";
        public override Severity Severity => Severity.Information;
        public override string PropertyName => "catalogColumns";

        protected override async Task<ValidationResult> EvaluateAsync(Field target, ValidationContext context)
        {
            // Ensures the checks run after an asynchronous hop, so the task returned to the caller
            // is not already finished.
            await Task.Yield();
            var cp = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
            if (cp == null)
            {
                return ValidationResult.ValidResult;
            }

            // Non-string or null values are not in the obsolete format and pass.
            var value = cp.Value as string;
            if (value == null)
            {
                return ValidationResult.ValidResult;
            }

            try
            {
                // Only succeeds for a JSON array; an object such as "{}" or plain text throws, and
                // the catch returns a valid result.
                JArray.Parse(value);
                var detail = new List<string>
                {
                    PropertyName
                };
                var even = false;

                if (target.CustomProperties.Any(cp => cp.Name == "searchableColumns"))
                {
                    detail.Add("searchableColumns");
                    // The sort puts "catalogColumns" before "searchableColumns", so the plural
                    // message text stays the same whichever rule reports it.
                    detail.Sort();

                    even = true;
                }

                // This list feeds the plural messages as their second format argument, after the
                // field name.
                var concatenated = String.Join(", ", detail);
                if (even)
                {
                    return new ValidationResult("")
                    {
                        Message = String.Format(
                            solroFen.Studio.Web.Validation.Properties.Translations.CustomPropertiesCanBeRemoved,
                            target.Name, concatenated),
                        PropertyMessage = String.Format(
                            solroFen.Studio.Web.Validation.Properties.Translations.CustomPropertiesAreObsolete,
                            concatenated
                        )
                    };
                }
                else
                {
                    return new ValidationResult("")
                    {
                        Message = String.Format(
                            solroFen.Studio.Web.Validation.Properties.Translations.CustomPropertyCanBeRemoved,
                            target.Name, PropertyName),
                        PropertyMessage = String.Format(
                            solroFen.Studio.Web.Validation.Properties.Translations.CustomPropertyIsObsolete,
                            PropertyName
                        )
                    };
                }
            }
            catch (Exception)
            {
                return ValidationResult.ValidResult;
            }
        }

        public override Action<Field> Fix => (target) =>
        {
            // The fixer runs unawaited, so Fix returns while the migration may still be in
            // progress.
            _fixer.FixAsync(target).FireAndForget();
        };
    }
}
