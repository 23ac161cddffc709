/*
 * Warns under MWF0023 when the color-accent attribute of a list's template starts with an
 * attribute owned by a class other than the list's Binding.
 */
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
    internal class BoundClassShouldOwnColorAccentAttributeAnalyzer : Analyzer<List>
    {
        public override string Id => "MWF0023";
        public override Severity Severity => Severity.Warning;

        /// <summary>
        /// nameof yields only the last identifier, so the reported property name is
        /// ColorAccentAttribute.
        /// </summary>
        public override string PropertyName => nameof(List.Template.ColorAccentAttribute);
        protected override async Task<ValidationResult> EvaluateAsync(List target, EntityCache context)
        {
            await Task.Yield();

            // Null or empty chains pass, which also keeps First below from running on an empty
            // array.
            if (target.Template.ColorAccentAttribute == null || target.Template.ColorAccentAttribute.Attributes.Length == 0)
            {
                return ValidationResult.ValidResult;
            }

            var attributeClass = target.Template.ColorAccentAttribute.Attributes.First().OwningClass;
            // Only the first element's owner is compared; a list bound to Order whose accent chain
            // starts in a Customer attribute fails.
            if (attributeClass != target.Binding)
            {
                return new ValidationResult(Id)
                {
                    Message = string.Format(Translations.BoundClassShouldOwnColorAccentAttributeMessage, target.Template.ColorAccentAttribute, target, target.Binding, target.Template.ColorAccentAttribute.Attributes.First().OwningClass),
                    PropertyMessage = string.Format(Translations.BoundClassShouldOwnColorAccentAttributePropertyMessage, target.Binding, target.Template.ColorAccentAttribute.Attributes.First().OwningClass)
                };
            }

            return ValidationResult.ValidResult;
        }
    }
}
