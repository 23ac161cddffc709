/*
 * Marks a mobile class as an error under MD0001 when no domain class is assigned, naming the class
 * in the message; any other mobile class gets the shared valid result.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Mobile.Entities;
using System.Linq.Expressions;

namespace solroFen.Studio.Mobile.Validation.Domain;

/// <summary>
/// Validates that a class extension has domain class assigned.
/// </summary>
internal class ClassExtensionShouldHaveClassAnalyzer : Analyzer<MobileClass>
{
    /// <inheritdoc/>
    public override string Id => "MD0001";

    /// <inheritdoc/>
    public override Severity Severity => Severity.Error;

    /// <summary>
    /// Names DomainClass as the property that the issue is reported against.
    /// </summary>
    public override string PropertyName => nameof(MobileClass.DomainClass);

    protected override async Task<ValidationResult> EvaluateAsync(MobileClass target, EntityCache context)
    {
        await Task.Yield();
        // Only a null DomainClass fails; what the assigned class contains is not checked here.
        if (target.DomainClass == null)
            return new ValidationResult(Id)
            {
                Message = string.Format(Properties.Translations.ClassExtensionShouldHaveClassMessage, target.Name),
                PropertyMessage = Properties.Translations.ClassExtensionShouldHaveClassPropertyMessage,
            };

        return ValidationResult.ValidResult;
    }
}
