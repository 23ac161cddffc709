/*
 * Reports an error with Id MWF0001 when a class extension's ExtendedClass is null, and passes
 * otherwise. The message is formatted with the extension object itself.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Domain;

/// <summary>
/// Errors when a class extension does not name the class it extends.
/// </summary>
internal class ClassExtensionShouldHaveClassAnalyzer : Analyzer<ClassExtension>
{
    public override string Id => "MWF0001";
    public override Severity Severity => Severity.Error;
    
    protected override async Task<ValidationResult> EvaluateAsync(ClassExtension target, EntityCache context)
    {
        // Yields first so the check never completes synchronously inside the caller.
        await Task.Yield();

        if (target.ExtendedClass != null)
        {
            return ValidationResult.ValidResult;
        }

        // PropertyMessage is fixed text with no format arguments.
        return new ValidationResult(Id)
        {
            Message = string.Format(Translations.ClassExtensionHasEmptyClassMessage, target),
            PropertyMessage = Translations.ClassExtensionHasEmptyClassPropertyMessage
        };
    }
}
