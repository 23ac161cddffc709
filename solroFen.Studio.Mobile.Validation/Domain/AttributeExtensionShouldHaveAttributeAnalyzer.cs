/*
 * Reports error MWF0002 for an attribute extension whose ExtendedAttribute is null; the extension
 * object itself, not a name, is formatted into the message.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Domain;

internal class AttributeExtensionShouldHaveAttributeAnalyzer : Analyzer<AttributeExtension>
{
    public override string Id => "MWF0002";
    public override Severity Severity => Severity.Error;

    protected override async Task<ValidationResult> EvaluateAsync(AttributeExtension target, EntityCache context)
    {
        await Task.Yield();

        // Any non-null extended attribute passes, and its content is not inspected.
        if (target.ExtendedAttribute != null)
        {
            return ValidationResult.ValidResult;
        }

        // The property message is used as is, with no arguments formatted into it.
        return new ValidationResult(Id)
        {
            Message = string.Format(Translations.AttributeExtensionHasEmptyAttributeMessage, target),
            PropertyMessage = Translations.AttributeExtensionHasEmptyAttributePropertyMessage
        };
    }
}
