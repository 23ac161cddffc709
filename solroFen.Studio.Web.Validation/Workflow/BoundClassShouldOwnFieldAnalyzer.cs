using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
/// Warns when a form field points at an attribute whose owning class differs from the class the
/// field's form is bound to. Only the first attribute in the path is checked, so a path that starts
/// on the bound class passes even if later steps lead into other classes.
/// </summary>
class BoundClassShouldOwnFieldAnalyzer : Analyzer<Field>
{
    /// <summary>
    /// Unique analyzer id.
    /// </summary>
    public override string Id => "SWF0014";

    /// <summary>
    /// Severity of the analyzer.
    /// </summary>
    public override Severity Severity => Severity.Warning;

    /// <summary>
    /// Property name of the analyzed property.
    /// </summary>
    public override string PropertyName => nameof(Field.Attribute);

    /// <summary>
    /// Analyzes the target field to determine if its attribute is owned by the bound class of its form.
    /// </summary>
    /// <param name="target">Field that is to be analyzed.</param>
    /// <param name="context"></param>
    /// <returns>Analysis of target class.</returns>
    protected override async Task<ValidationResult> EvaluateAsync(Field target, EntityCache context)
    {
        // Yields first so the evaluation always completes asynchronously, even though the check
        // itself does no awaiting.
        await Task.Yield();
        // Only check if the attribute is not empty.
        if (target.Attribute == null || target.Attribute.Attributes.Length == 0)
        {
            // A field with no attribute, or with an empty attribute path, has nothing to compare,
            // so it is never flagged.
            return ValidationResult.ValidResult;
        }

        // Prevent the field from referring to an attribute in another workflow class.
        var attributeClass = target.Attribute.Attributes[0].OwningClass;
        // Compares by reference. If the form has no binding, every non-empty attribute path is
        // flagged.
        if (attributeClass != target.Form.Binding)
        {
            // The message gets five arguments and the property message two, so the translated
            // format strings must use matching placeholders.
            return new ValidationResult(string.Empty) {
                Message = string.Format(Translations.BoundClassShouldOwnFieldMessage, target.Attribute, target, target.Form, target.Form.Binding, attributeClass),
                PropertyMessage = string.Format(Translations.BoundClassShouldOwnFieldPropertyMessage, target.Form.Binding, attributeClass)
            };
        }

        // Analysis of the target class passed the check.
        return ValidationResult.ValidResult;
    }
}
