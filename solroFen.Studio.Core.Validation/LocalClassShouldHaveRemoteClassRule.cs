/*
 * Warns when a local class has no remote class linked, reporting against the RemoteClass property
 * with the class's name in the message and a fixed property message.
 */
using solroFen.Studio.Core.Entities.Classes;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Validation.Properties;
using System.Threading.Tasks;

namespace solroFen.Studio.Core.Validation;

internal class LocalClassShouldHaveRemoteClassRule : ValidationRule<LocalClass>
{
    public override string Id => "STD0002";
    public override Severity Severity => Severity.Warning;
    public override string PropertyName => nameof(LocalClass.RemoteClass);

    protected override async Task<ValidationResult> EvaluateAsync(LocalClass target, ValidationContext context)
    {
        await Task.Yield();
        return target.RemoteClass == null
            ? new ValidationResult()
            {
                Message = string.Format(Translations.LocalClassShouldHaveRemoteClassMessage, target.Name),
                PropertyMessage = Translations.LocalClassShouldHaveRemoteClassPropertyMessage
            }
            : ValidationResult.ValidResult;
    }
}
