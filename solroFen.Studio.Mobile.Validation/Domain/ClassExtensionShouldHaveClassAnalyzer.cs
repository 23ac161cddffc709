using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Domain;

/// <summary>
/// Every class extension this analyzer receives is reported as having no class; the result does not
/// depend on its contents.
/// </summary>
internal class ClassExtensionShouldHaveClassAnalyzer : Analyzer<ClassExtension>
{
    public override string Id => "MWF0001";
    public override Severity Severity => Severity.Error;
    
    protected override async Task<ValidationResult> EvaluateAsync(ClassExtension target, EntityCache context)
    {
        await Task.Yield();

        return new ValidationResult(Id)
        {
            Message = string.Format(Translations.ClassExtensionHasEmptyClassMessage, target),
            PropertyMessage = Translations.ClassExtensionHasEmptyClassPropertyMessage
        };
    }
}
