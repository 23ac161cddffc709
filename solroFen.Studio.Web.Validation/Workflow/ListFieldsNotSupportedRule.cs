/*
 * Flags a form field with a warning when the first attribute in its attribute path is an entity
 * list. The message names the field and its form. A field with no attribute or an empty attribute
 * array passes.
 */
namespace solroFen.Studio.Web.Validation.Workflow;

using solroFen.Studio.Core.Entities.External;
using solroFen.Studio.Core.Entities.Issues;
using Properties;

internal class ListFieldsNotSupportedRule : ValidationRule<Web.Entities.Field>
{
    public override string Id => "SWF0033";

    public override Severity Severity => Severity.Warning;

    public override string PropertyName => nameof(Web.Entities.Field.Attribute);

    protected override async Task<ValidationResult> EvaluateAsync(Web.Entities.Field target, ValidationContext context)
    {
        await Task.Yield();
        // Only the first element is checked, and the length test keeps index zero from throwing on
        // an empty array.
        if(target.Attribute is not null &&
           target.Attribute.Attributes.Length > 0 &&
           target.Attribute.Attributes[0].ExternalAttributeType == ExternalAttributeType.EntityList)
        {
            return new ValidationResult(string.Empty)
            {
                Message = string.Format(Translations.ListFieldsNotSupportedMessage, target, target.Form),
                PropertyMessage = string.Format(Translations.ListFieldsNotSupportedPropertyMessage)
            };
        }
        return ValidationResult.ValidResult;
    }
}
