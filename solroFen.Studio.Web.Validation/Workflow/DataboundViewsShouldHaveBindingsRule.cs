/*
 * Reports a Warning for each databound view whose Binding is null, naming the view in the message;
 * a view with any binding passes.
 */
using System.Threading.Tasks;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
/// Rule that checks that databound views have a value set in the binding-property.
/// </summary>
/// <extends>solroFen.Studio.Core.Entities.Issues.ValidationRule(solroFen.Studio.Web.Entities.DataboundView)</extends>
internal class DataboundViewsShouldHaveBindingsRule : ValidationRule<DataboundView>
{
    public override string Id => "SWF0002";

    public override Severity Severity => Severity.Warning;

    public override string PropertyName => "Binding";

    protected override async Task<ValidationResult> EvaluateAsync(DataboundView target, ValidationContext context)
    {
        // Yields once so the method returns to its caller before checking; no other work is
        // awaited.
        await Task.Yield();
        // Only a null binding counts as missing, and the property message points the user at the
        // Binding property named by this rule.
        if (target.Binding == null)
        {
            return new ValidationResult("")
            {
                Message = string.Format(Translations.DataboundViewsShouldHaveBindingMessage, target.Name),
                PropertyMessage = string.Format(Translations.DataboundViewsShouldHaveBindingPropertyMessage)
            };
        }

        return ValidationResult.ValidResult;
    }
}
