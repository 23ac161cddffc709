/*
 * Warns under MWF0022 when the first element of an access-attribute item's attribute chain is
 * owned by a class other than the item's Class.
 */
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
    internal class BoundClassShouldOwnAccessAttributeAttributeAnalyzer : Analyzer<AccessAttribute>
    {
        public override string Id => "MWF0022";
        public override Severity Severity => Severity.Warning;

        public override string PropertyName => nameof(AccessAttribute.Attribute);

        protected override async Task<ValidationResult> EvaluateAsync(AccessAttribute target, EntityCache context)
        {
            await Task.Yield();

            // A missing attribute or an empty Attributes array leaves nothing to compare, so the
            // item passes; this test also guards the [0] index below.
            if (target.Attribute == null || target.Attribute.Attributes.Length == 0)
            {
                return ValidationResult.ValidResult;
            }

            var attributeClass = target.Attribute.Attributes[0].OwningClass;
            // The message receives the attribute, the item, the item's class and the owning class,
            // in that order, for the translation's placeholders.
            if (attributeClass != target.Class)
            {
                return new ValidationResult(Id)
                {
                    Message = string.Format(Translations.BoundClassShouldOwnAccessAttributeAttributeMessage, target.Attribute, target, target.Class, attributeClass),
                    PropertyMessage = string.Format(Translations.BoundClassShouldOwnAccessAttributeAttributePropertyMessage, target.Class, attributeClass)
                };
            }

            return ValidationResult.ValidResult;
        }
    }
}
