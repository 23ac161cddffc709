/*
 * Warns under MWF0011 when a tab condition's attribute chain starts in a class other than the
 * Binding of the tab's Tabs container. Conditions are checked in order, and the check stops at the
 * first mismatch.
 */
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
    internal class BoundClassShouldOwnTabAttributeAnalyzer : Analyzer<Tab>
    {
        public override string Id => "MWF0011";
        public override Severity Severity => Severity.Warning;

        public override string PropertyName => nameof(Tab.Conditions);

        protected override async Task<ValidationResult> EvaluateAsync(Tab target, EntityCache context)
        {
            await Task.Yield();

            // Each condition deconstructs into its data and its condition, and only the data is
            // inspected.
            foreach (var (data, condition) in target.Conditions)
            {
                // Null or empty data skips just this condition, so later conditions are still
                // checked.
                if (data == null || data == (ComplexAttribute) null || data.Attributes.Length == 0)
                {
                    continue;
                }

                var attributeClass = data.Attributes[0].OwningClass;

                // When Tabs has no Binding there is nothing to compare against, so no condition is
                // reported.
                if (target.Tabs.Binding != null && attributeClass != target.Tabs.Binding)
                {
                    return new ValidationResult(Id)
                    {
                        Message = string.Format(Translations.BoundClassShouldOwnTabAttributeMessage, data, target, target.Tabs, target.Tabs.Binding, attributeClass),
                        PropertyMessage = string.Format(Translations.BoundClassShouldOwnTabAttributePropertyMessage, target.Tabs.Binding, attributeClass)
                    };
                }
            }

            return ValidationResult.ValidResult;
        }
    }
}
