/*
 * Flags a column or field whose color attribute path does not start in the class that its
 * attribute path leads to. EvaluateAsync takes the reference class of the next-to-last step of
 * Attribute and compares it with the owning class of the first step of ColorAttribute. A mismatch
 * yields a warning with messages specific to Column or Field; every other outcome is valid.
 */
using System.Threading.Tasks;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Entities.Interfaces;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
///     Checks that a <see cref="IReferencePickerSource" />'s <see cref="IReferencePickerSource.ColorAttribute" /> attribute is
///     defined by the <see cref="IReferencePickerSource.Attribute" />s' reference class.
/// </summary>
internal class
    AttributeReferenceClassShouldOwnReferencePickerSourceColorAttributeAnalyzer : Analyzer<IReferencePickerSource>
{
    public override string Id => "SWF0041";

    public override Severity Severity => Severity.Warning;

    public override string PropertyName => nameof(IReferencePickerSource.ColorAttribute);

    protected override async Task<ValidationResult> EvaluateAsync(IReferencePickerSource target, EntityCache context)
    {
        // Task.Yield makes the rest of the check run as a continuation, so the method returns to
        // its caller before doing any work.
        await Task.Yield();

        // An Attribute path needs at least two steps for a next-to-last step to exist. A missing
        // or one-step path, or a missing or empty color path, is accepted without comparing.
        if (target.ColorAttribute == null ||
            target.ColorAttribute.Attributes.Length == 0 ||
            target.Attribute == null ||
            target.Attribute.Attributes.Length <= 1
           )
        {
            return ValidationResult.ValidResult;
        }

        // only classes can have a color attribute, thus we take the second last attribute in the attribute's complex attribute
        var referenceClass = target.Attribute.Attributes[^2].ReferenceClass!;
        var colorAttributesClass = target.ColorAttribute.Attributes[0].OwningClass!;

        if (colorAttributesClass != referenceClass)
        {
            // Column is matched before Field. Any other IReferencePickerSource with a mismatch
            // falls through to the valid result at the end.
            switch (target)
            {
                case Column column:

                    return new ValidationResult("")
                    {
                        Message = string.Format(Translations.BoundClassShouldOwnColumnColorAttributeMessage,
                            column.ColorAttribute, column, column.List, referenceClass,
                            colorAttributesClass),
                        PropertyMessage = string.Format(
                            Translations.BoundClassShouldOwnColumnColorAttributePropertyMessage, referenceClass,
                            colorAttributesClass)
                    };

                case Field field:

                    return new ValidationResult("")
                    {
                        Message = string.Format(Translations.BoundClassShouldOwnFieldColorAttributeMessage,
                            field.ColorAttribute, field, field.Form, referenceClass,
                            colorAttributesClass),
                        PropertyMessage = string.Format(
                            Translations.BoundClassShouldOwnFieldColorAttributePropertyMessage, referenceClass,
                            colorAttributesClass)
                    };
            }
        }

        return ValidationResult.ValidResult;
    }
}
