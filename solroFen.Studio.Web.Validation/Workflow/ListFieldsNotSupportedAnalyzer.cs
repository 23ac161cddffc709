/*
 * Warns about a field whose attribute path begins with a back-reference attribute, and names the
 * field and its form in the message.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.External;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow;

internal class ListFieldsNotSupportedAnalyzer : Analyzer<Field>
{
    public override string Id => "SWF0031";

    public override Severity Severity => Severity.Warning;

    public override string PropertyName => "Attribute";

    protected override async Task<ValidationResult> EvaluateAsync(Field target, EntityCache context)
    {
        await Task.Yield();

        // A missing or empty attribute path leaves nothing to check.
        if (target.Attribute == null || target.Attribute.Attributes.Length == 0)
            return ValidationResult.ValidResult;

        // Only the first step of the path is tested, so a back reference later in the path does
        // not trigger the warning.
        if (target.Attribute.Attributes[0].ExternalAttributeType != ExternalAttributeType.BackReferenceAttribute)
            return ValidationResult.ValidResult;

        return new ValidationResult(Id)
        {
            Message = string.Format(Translations.ListFieldsNotSupportedMessage, target, target.Form),
            PropertyMessage = string.Format(Translations.ListFieldsNotSupportedPropertyMessage),
        };
    }
}
