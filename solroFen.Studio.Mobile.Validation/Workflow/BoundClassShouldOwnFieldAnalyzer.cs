/*
 * Warns under MWF0013 when the first element of a form field's attribute chain is owned by a class
 * other than the one the field's form is bound to.
 */
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
    internal class BoundClassShouldOwnFieldAnalyzer : Analyzer<Field>
    {
        public override string Id => "MWF0013";
        public override Severity Severity => Severity.Warning;

        public override string PropertyName => nameof(Field.Attribute);

        protected override async Task<ValidationResult> EvaluateAsync(Field target, EntityCache context)
        {
            await Task.Yield();

            // A field with no attribute, or with an empty chain, is left alone; the emptiness test
            // also protects the [0] index.
            if (target.Attribute == null || target.Attribute.Attributes.Length == 0)
            {
                return ValidationResult.ValidResult;
            }

            var attributeClass = target.Attribute.Attributes[0].OwningClass;
            // Binding is read through target.Form, so the field must have a Form; the message gets
            // the attribute, the field, the form, the binding and the owner.
            if (attributeClass != target.Form.Binding)
            {
                return new ValidationResult(Id)
                {
                    Message = string.Format(Translations.BoundClassShouldOwnFieldMessage, target.Attribute, target, target.Form, target.Form.Binding, attributeClass),
                    PropertyMessage = string.Format(Translations.BoundClassShouldOwnFieldPropertyMessage, target.Form.Binding, attributeClass)
                };
            }

            return ValidationResult.ValidResult;
        }
    }
}
