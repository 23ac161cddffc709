/*
 * Warns when a local attribute has no remote attribute linked, reporting against the
 * RemoteAttribute property with the attribute's name in the message.
 */
using solroFen.Studio.Core.Entities.Classes;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Validation.Properties;
using System.Threading.Tasks;

namespace solroFen.Studio.Core.Validation;

internal class LocalAttributeShouldHaveRemoteAttributeRule : ValidationRule<LocalAttribute>
{
    public override string Id => "STD0001";
    public override Severity Severity => Severity.Warning;
    public override string PropertyName => nameof(LocalAttribute.RemoteAttribute);

    protected override async Task<ValidationResult> EvaluateAsync(LocalAttribute target, ValidationContext context)
    {
        // Yielding makes the rest of the evaluation run as a continuation, after control has
        // returned to the caller.
        await Task.Yield();
        return target.RemoteAttribute == null
            ? new ValidationResult()
            {
                Message = string.Format(Translations.LocalAttributeShouldHaveRemoteAttributeMessage, target.Name),
                PropertyMessage = Translations.LocalAttributeShouldHaveRemoteAttributePropertyMessage
            }
            : ValidationResult.ValidResult;
    }
}
