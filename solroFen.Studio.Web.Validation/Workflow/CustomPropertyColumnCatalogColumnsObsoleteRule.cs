/*
 * Flags a column that still carries a 'catalogColumns' custom property holding a JSON array as an
 * information-level issue, and leaves the removal to the injected ReferencePickerPropertyFixer.
 * EvaluateAsync only reports and changes nothing on the column. When the column also carries
 * 'searchableColumns', one message names both properties together.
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
    /// Migration: remove obsolete 'catalogColumns' CustomProperty from columns.
    /// </summary>
    internal class CustomPropertyColumnCatalogColumnsObsoleteRule : ValidationRule<Column>
    {
        /// <summary>
        /// Fix hands the column to this fixer; the rule itself never edits custom properties.
        /// </summary>
        private readonly ReferencePickerPropertyFixer _fixer;

        public CustomPropertyColumnCatalogColumnsObsoleteRule(ReferencePickerPropertyFixer fixer)
        {
            _fixer = fixer;
        }

        public override string Id => "SWF0051";
        public override Severity Severity => Severity.Information;
        public override string PropertyName => "catalogColumns";

        protected override async Task<ValidationResult> EvaluateAsync(Column target, ValidationContext context)
        {
            // Yields first, so every check below runs as a continuation and callers always receive
            // a task that completes later.
            await Task.Yield();
            var cp = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
            if (cp == null)
            {
                return ValidationResult.ValidResult;
            }

            // A value that is not a string, including null, counts as nothing to migrate.
            var value = cp.Value as string;
            if (value == null)
            {
                return ValidationResult.ValidResult;
            }

            try
            {
                // The parsed array is discarded; parsing only tests the shape. A value such as
                // "abc" throws and the catch reports nothing, while "[]" or any other JSON array
                // is flagged.
                JArray.Parse(value);
                var detail = new List<string>
                {
                    PropertyName
                };
                var even = false;

                if (target.CustomProperties.Any(cp => cp.Name == "searchableColumns"))
                {
                    detail.Add("searchableColumns");
                    // With two entries the sort fixes the order as "catalogColumns,
                    // searchableColumns", the same text the searchableColumns rule builds for the
                    // same column.
                    detail.Sort();

                    even = true;
                }

                // The joined list fills the plural messages; the singular branch uses PropertyName
                // alone.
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

        public override Action<Column> Fix => (target) =>
        {
            // The fixer task is started but not awaited, so the Action returns before the fix
            // completes.
            _fixer.FixAsync(target).FireAndForget();
        };
    }
}
