/*
 * Flags a mobile attribute whose DomainAttribute is unset as an error under Id MD0002, putting the
 * attribute's Name into the message and reporting against the DomainAttribute property.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Mobile.Entities;
using System.Linq.Expressions;

namespace solroFen.Studio.Mobile.Validation.Domain;

/// <summary>
/// Validates that an attribute extension has domain attribute assigned.
/// </summary>
internal class AttributeExtensionShouldHaveAttributeAnalyzer : Analyzer<MobileAttribute>
{
    /// <inheritdoc/>
    public override string Id => "MD0002";

    /// <inheritdoc/>
    public override Severity Severity => Severity.Error;

    public override string PropertyName => nameof(MobileAttribute.DomainAttribute);

    protected override async Task<ValidationResult> EvaluateAsync(MobileAttribute target, EntityCache context)
    {
        // Yielding first makes the rest of the check run as an asynchronous continuation, not
        // synchronously inside the caller.
        await Task.Yield();
        // Only null counts as missing; any assigned domain attribute passes without further
        // inspection.
        if (target.DomainAttribute == null)
            return new ValidationResult(Id)
            {
                Message = string.Format(Properties.Translations.AttributeExtensionShouldHaveAttributeMessage, target.Name),
                PropertyMessage = Properties.Translations.AttributeExtensionShouldHaveAttributePropertyMessage,
            };

        return ValidationResult.ValidResult;
    }
}
