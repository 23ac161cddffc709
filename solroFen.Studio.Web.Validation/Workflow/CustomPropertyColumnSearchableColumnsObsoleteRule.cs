/*
 * Reports a column whose 'searchableColumns' custom property still holds a JSON array, at
 * information severity, and routes the fix through ReferencePickerPropertyFixer. It mirrors the
 * catalogColumns column rule, with the two property names swapped. When both properties are
 * present, each rule lists the pair in the same sorted order.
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
    /// Migration: remove obsolete 'searchableColumns' CustomProperty from columns.
    /// </summary>
    internal class CustomPropertyColumnSearchableColumnsObsoleteRule : ValidationRule<Column>
    {
        /// <summary>
        /// Receives the column in Fix; all editing is left to it.
        /// </summary>
        private readonly ReferencePickerPropertyFixer _fixer;

        public CustomPropertyColumnSearchableColumnsObsoleteRule(ReferencePickerPropertyFixer fixer)
        {
            _fixer = fixer;
        }

        public override string Id => "SWF0052";
        public override Severity Severity => Severity.Information;
        public override string PropertyName => "searchableColumns";

        protected override async Task<ValidationResult> EvaluateAsync(Column target, ValidationContext context)
        {
            // Forces the remaining work onto a continuation, so the returned task never completes
            // synchronously.
            await Task.Yield();
            var cp = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
            if (cp == null)
            {
                return ValidationResult.ValidResult;
            }

            // A missing value, or one that is not a string, is treated as already migrated.
            var value = cp.Value as string;
            if (value == null)
            {
                return ValidationResult.ValidResult;
            }

            try
            {
                // Used purely as a shape test: a string that is not a JSON array throws and ends
                // in the catch, which returns a valid result.
                JArray.Parse(value);
                var detail = new List<string>
                {
                    PropertyName
                };
                var even = false;

                if (target.CustomProperties.Any(cp => cp.Name == "catalogColumns"))
                {
                    // Adding "catalogColumns" to ["searchableColumns"] and sorting gives
                    // ["catalogColumns", "searchableColumns"], because 'c' sorts before 's'.
                    detail.Add("catalogColumns");
                    detail.Sort();

                    even = true;
                }

                // For example, "catalogColumns, searchableColumns" becomes the second format
                // argument after the column name.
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
                // Any parse failure means the value is not in the obsolete format, so nothing is
                // reported.
                return ValidationResult.ValidResult;
            }
        }

        public override Action<Column> Fix => (target) =>
        {
            // Starts the shared fixer without awaiting it; the Action has already returned by the
            // time the fix finishes.
            _fixer.FixAsync(target).FireAndForget();
        };
    }
}
