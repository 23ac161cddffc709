/*
 * Reports an ActionView that carries a "function" custom property with a string value, and
 * provides a fix that copies that string into ClassFormula and deletes the property. The check and
 * the fix use the same lookup, so the fix acts only on views the check flags. A missing property
 * or a non-string value leaves the view untouched.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
/// Warns when an ActionView has the obsolete "function" custom property
/// that was superseded by <see cref="ActionView.ClassFormula"/>.
/// </summary>
internal class ActionViewCustomPropertyFunctionObsoleteRule : ValidationRule<ActionView>
{
    public override string Id => "SWF0024";
    public override string PropertyName => "function";
    public override Severity Severity => Severity.Warning;

    protected override async Task<ValidationResult> EvaluateAsync(ActionView target, ValidationContext context)
    {
        await Task.Yield();

        // Only the first property named "function" is considered.
        CustomProperty functionProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
        if (functionProperty == null)
        {
            return ValidationResult.ValidResult;
        }

        if (functionProperty.Value is not string)
        {
            return ValidationResult.ValidResult;
        }

        return new ValidationResult("")
        {
            Message = string.Format(Properties.Translations.ActionViewCustomPropertyCanBeRemoved, target.Name, PropertyName),
            PropertyMessage = string.Format(Properties.Translations.CustomPropertyIsObsolete, PropertyName)
        };
    }

    public override Action<ActionView> Fix =>
    (ActionView target) =>
    {
        CustomProperty functionProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
        if (functionProperty == null)
        {
            return;
        }

        string functionValue = functionProperty.Value as string;
        if (functionValue == null)
        {
            return;
        }

        // Any existing ClassFormula is overwritten without being inspected; for example, a
        // function value of "calcTotal" makes ClassFormula "calcTotal" whatever it held before.
        target.ClassFormula = functionValue;
        // Only the matched entry is removed, so a second "function" entry would be found and
        // reported on the next run.
        target.CustomProperties.Remove(functionProperty);
    };
}
