/*
 * Flags tabs and pages that still carry a "referenceInfos" custom property holding a JSON object,
 * and offers a fix that converts it into the native target reference. Evaluation only checks that
 * the value parses as a JSON object and never inspects its content. The fix reads the object's
 * "ReferenceAttribute" text and resolves it through AttributeStringConverter against the reference
 * class of the last attribute of the child list. Then, within one undo group, it sets the target
 * reference through the tab bar or wizard manager and removes the custom property.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Entities.Interfaces;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow
{
	internal class CustomPropertyTabOrPageReferenceInfosObsoleteAnalyzer : Analyzer<ITab>
    {
        #region Ctor

        public CustomPropertyTabOrPageReferenceInfosObsoleteAnalyzer(IWizardManager wizardManager, ITabBarManager tabBarManager, ICustomPropertyManager customPropertyManager, AttributeStringConverter converter)
        {
			_wizardManager = wizardManager;
            _tabBarManager = tabBarManager;
            _customPropertyManager = customPropertyManager;
            _converter = converter;
        }

        #endregion

        public override string Id => "SWF0059";

        public override Severity Severity => Severity.Warning;

        public override string PropertyName => "referenceInfos";

		protected override async Task<ValidationResult> EvaluateAsync(ITab target, EntityCache context)
        {
			// Task.Yield makes the rest run asynchronously, as nothing else here is awaited.
			await Task.Yield();

			var cp = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
            if (cp == null)
            {
                return ValidationResult.ValidResult;
            }

            if (!(cp.Value is string cpString))
            {
                return ValidationResult.ValidResult;
            }

            try
            {
                // JObject.Parse throws for arrays and plain values as well as for malformed text,
                // so only a JSON object string produces the warning.
                var jObject = JObject.Parse(cpString);
                // The tab itself is formatted into the message, so its string form is what the
                // user sees.
                return new ValidationResult
                {
                    Message = string.Format(Translations.CustomPropertiesCanBeRemoved, target, PropertyName),
                    PropertyMessage = string.Format(Translations.CustomPropertyIsObsolete, PropertyName)
                };
            }
            catch (Exception)
            {
                return ValidationResult.ValidResult;
            }
        }

        public override Action<ITab> Fix => target =>
        {
            var cp = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
            if (cp == null)
            {
                return;
            }

            if (!(target is WorkflowItem targetItem))
            {
                return;
            }

            if (!(cp.Value is string cpString))
            {
                return;
            }

			// The last attribute of the child list supplies the class the reference path is
			// resolved against; without a child list or a reference class, the fix does nothing.
			var domainClass = target.ChildList?.Attributes.LastOrDefault()?.ReferenceClass;
			if (domainClass == null)
            {
                return;
            }

            // Exceptions from parsing, conversion or the managers inside this block are swallowed,
            // so the fix then simply stops.
            try
            {
                var jObject = JObject.Parse(cpString);
                var referenceAttribute = jObject["ReferenceAttribute"]?.ToString();
                // Example: "{}" still warns in evaluation but stops here in the fix, so the
                // property stays.
                if(referenceAttribute == null)
                {
                    return;
                }

                var complexAttribute = _converter.ConvertComplexAttributeString(domainClass, referenceAttribute);
                if (complexAttribute == null)
                {
                    return;
                }

                targetItem.Workflow.UndoManager.StartGroup();

                // A Tab goes to the tab bar manager and a Page to the wizard manager; any other
                // ITab gets no reference set but still loses the custom property.
                if (target is Tab tab)
                {
                    _tabBarManager.SetTargetReference(tab, complexAttribute);
                }
                else if (target is Page page)
                {
					_wizardManager.SetTargetReference(page, complexAttribute);
                }

                _customPropertyManager.RemoveCustomProperty(targetItem, cp);
                targetItem.Workflow.UndoManager.FinishGroup(string.Format(Translations.ConvertProperty, PropertyName));
            }
            catch (Exception)
            {
            }
        };

        #region private Fields

        private readonly ITabBarManager _tabBarManager;
        private readonly AttributeStringConverter _converter;
        private readonly IWizardManager _wizardManager;
        private readonly ICustomPropertyManager _customPropertyManager;

        #endregion
	}
}
