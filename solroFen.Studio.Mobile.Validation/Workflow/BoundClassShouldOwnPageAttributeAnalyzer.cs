/*
 * Warns under MWF0019 when the first element of a wizard page's child-list chain is owned by a
 * class other than the wizard's Binding.
 */
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
    internal class BoundClassShouldOwnPageAttributeAnalyzer : Analyzer<Page>
    {
        public override string Id => "MWF0019";
        public override Severity Severity => Severity.Warning;

        public override string PropertyName => nameof(Page.ChildList);

        protected override async Task<ValidationResult> EvaluateAsync(Page target, EntityCache context)
        {
            await Task.Yield();

            // Null or empty child lists pass; later elements of the chain are never examined.
            if (target.ChildList == null || target.ChildList.Attributes.Length == 0)
            {
                return ValidationResult.ValidResult;
            }

            var attributeClass = target.ChildList.Attributes[0].OwningClass;
            // The page must have a Wizard, whose Binding is the expected owner; the message lists
            // the child list, page, wizard, binding and owner.
            if (attributeClass != target.Wizard.Binding)
            {
                return new ValidationResult(Id)
                {
                    Message = string.Format(Translations.BoundClassShouldOwnPageMessage, target.ChildList, target, target.Wizard, target.Wizard.Binding, attributeClass),
                    PropertyMessage = string.Format(Translations.BoundClassShouldOwnPagePropertyMessage, target.Wizard.Binding, attributeClass)
                };
            }

            return ValidationResult.ValidResult;
        }
    }
}
