/*
 * Warns when a page still carries a string "helpText" custom property, and supplies a Fix that
 * copies that string into the page's HelpText and removes the property. The checks are the same as
 * in the field and tab helpText rules, applied here to a Page.
 */
namespace solroFen.Studio.Web.Validation.Workflow
{
    using System.Linq;
    using System.Threading.Tasks;
    using solroFen.Studio.Core.Entities;
    using solroFen.Studio.Core.Entities.Issues;
    using solroFen.Studio.Web.Entities;

    internal class CustomPropertyPageHelpTextObsoleteRule : ValidationRule<Page>
    {
        public override string Id => "SWF0046";

        public override Severity Severity => Severity.Warning;

        public override string PropertyName => "helpText";

        protected override async Task<ValidationResult> EvaluateAsync(Page target, ValidationContext context)
        {
            await Task.Yield();

            var customProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
            if (customProperty == null)
            {
                return ValidationResult.ValidResult;
            }

            // Null and non-string values count as valid, so Fix only acts on what EvaluateAsync
            // reports.
            if (customProperty.Value is not string)
            {
                return ValidationResult.ValidResult;
            }

            // Any string, including an empty one, is reported, and the message receives the page
            // name and the property name.
            return new ValidationResult
            {
                Message = string.Format(Properties.Translations.CustomPropertyCanBeRemoved, target.Name, PropertyName),
                PropertyMessage = string.Format(Properties.Translations.CustomPropertyIsObsolete, PropertyName),
            };
        }

        public override System.Action<Page> Fix => (target) =>
        {
            var customProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
            if (customProperty == null)
            {
                return;
            }

            var value = customProperty.Value as string;
            if (value == null)
            {
                return;
            }

            // An existing HelpText on the page is overwritten, and only the first property named
            // "helpText" is removed.
            target.HelpText = value;
            target.CustomProperties.Remove(customProperty);
        };
    }
}
