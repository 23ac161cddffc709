/*
 * Reports an error when a wizard has a string custom property named referenceInfos that parses as
 * a JSON object, and offers a fix that deletes that property. Both the evaluation and the fix take
 * the first property with that exact name. The fix removes the property through the injected
 * custom property manager after checking only that it exists, not what its value looks like.
 */
using Newtonsoft.Json.Linq;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace solroFen.Studio.Web.Validation.Workflow
{
    internal class CustomPropertyWizardReferenceInfosObsoleteAnalyzer : Analyzer<Wizard>
    {
        private readonly ICustomPropertyManager _manager;

        public CustomPropertyWizardReferenceInfosObsoleteAnalyzer(ICustomPropertyManager manager)
        {
            _manager = manager;
        }

        public override string Id => "SWF0060";

        public override Severity Severity => Severity.Error;

        public override string PropertyName => "referenceInfos";

        protected override async Task<ValidationResult> EvaluateAsync(Wizard target, EntityCache context)
        {
            await Task.Yield();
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
                // Parsing serves only as a test. Any exception means the value is not a JSON
                // object, so nothing is reported.
                _ = JObject.Parse(value);
            }
            catch (Exception)
            {
                return ValidationResult.ValidResult;
            }

            return new ValidationResult
            {
                Message = string.Format(Translations.CustomPropertyWizardReferenceInfosObsoleteMessage, target),
                PropertyMessage = string.Format(Translations.CustomPropertyWizardReferenceInfosObsoletePropertyMessage)
            };
        }

        public override Action<Wizard> Fix => target =>
        {
            var customProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
            // With no such property on the wizard, the fix does nothing.
            if (customProperty == null)
            {
                return;
            }

            _manager.RemoveCustomProperty(target, customProperty);
        };
    }
}
