using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;


namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
/// Defines a rule that requires all setters to have an attribute.
/// </summary>
/// <remarks>This rule produces a warning for each setter that does not reference an attribute.</remarks>
internal class SettersMustHaveAttributeRule : ValidationRule<Setter>
{
    /// <inheritdoc />
    public override string Id => "SWF0018";

    /// <inheritdoc />
    public override Severity Severity => Severity.Warning;

    /// <inheritdoc />
    public override string PropertyName => nameof(Setter.Attribute);

    /// <inheritdoc />
    protected override async Task<ValidationResult> EvaluateAsync(Setter target, ValidationContext context)
    {
        await Task.Yield(); //Avoid sync overload ambiguity
        // Only a null attribute is reported. The property message has no placeholders, so it gets
        // no arguments.
        if (target.Attribute == null)
            return new ValidationResult(Translations.SetterMustHaveAttributeMessage)
            {
                Message = string.Format(Translations.SetterMustHaveAttributeMessage, target, target.Route),
                PropertyMessage = string.Format(Translations.SetterMustHaveAttributePropertyMessage)
            };
        return ValidationResult.ValidResult;
    }
}
