/*
 * Reports an error when a reference picker source has a custom property named valueFormat whose
 * string value parses as a JSON object. A missing property, a non-string value, or text that is
 * not a JSON object gives a valid result.
 */
using Newtonsoft.Json.Linq;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities.Interfaces;
using solroFen.Studio.Web.Validation.Properties;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace solroFen.Studio.Web.Validation.Workflow
{
    internal class CustomPropertyValueFormatObsoleteAnalyzer : Analyzer<IReferencePickerSource>
    {
        public override string Id => "SWF0046";

        public override Severity Severity => Severity.Error;

        public override string PropertyName => "valueFormat";

        protected override async Task<ValidationResult> EvaluateAsync(IReferencePickerSource target, EntityCache context)
        {
            await Task.Yield();
            // Only the first custom property with this exact, case-sensitive name is checked.
            var customProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
            if (customProperty is null)
            {
                return ValidationResult.ValidResult;
            }

            if (customProperty.Value is not string value)
            {
                return ValidationResult.ValidResult;
            }

            try
            {
                // The parse result is thrown away, because the call is only a test. Any exception,
                // for example on a JSON array or on plain text, means the value is not flagged.
                JObject _ = JObject.Parse(value);
            }
            catch (Exception)
            {
                return ValidationResult.ValidResult;
            }

            return new ValidationResult
            {
                Message = string.Format(Translations.CustomPropertyValueFormatObsoleteMessage, target.Name, PropertyName),
                PropertyMessage = string.Format(Translations.CustomPropertyValueFormatObsoletePropertyMessage, PropertyName)
            };
        }
    }
}
