/*
 * Flags a class extension as error MWF0007 when another class extension of the same mobile project
 * extends the same domain class.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Domain;

internal class DomainClassesShouldHaveOnlyOneClassExtensionallyAnalyzer : Analyzer<ObjectWithClassExtension>
{
    public override string Id => "MWF0007";
    public override Severity Severity => Severity.Error;

    protected override async Task<ValidationResult> EvaluateAsync(ObjectWithClassExtension target, EntityCache context)
    {
        await Task.Yield();

        // Any ObjectWithClassExtension can arrive here, but only ClassExtension instances are
        // compared, so every other kind passes.
        if(target is not ClassExtension cext)
        {
            return ValidationResult.ValidResult;
        }

        // The cext != x test keeps the target from matching itself; with extensions A and B both
        // extending class C, checking A finds B and checking B finds A, so both are flagged.
        var mext = target.MobileProject.ClassExtensions.FirstOrDefault(x => cext != x && x.ExtendedClass == cext.ExtendedClass);
        if (mext != null)
        {
            return new ValidationResult(Id)
            {
                Message = string.Format(Translations.DomainClassesHaveMultipleClassExtensionsMessage, target),
                PropertyMessage = string.Format(Translations.DomainClassesHaveMultipleClassExtensionsPropertyMessage, mext)
            };
        }

        return ValidationResult.ValidResult;
    }
}
