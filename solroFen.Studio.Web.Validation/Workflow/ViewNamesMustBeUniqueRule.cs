using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
/// Defines a rule that enforces that all implicitly wired views of a workflow
/// must have unique names.
/// </summary>
/// <remarks>It shouldn't be a requirement to have unique names for all views in
/// the system, but within one workflow an implicit wiring is resolved
/// only by its name and the expected target type.</remarks>
internal class ViewNamesMustBeUniqueRule : ValidationRule<WebView>
{
    /// <inheritdoc />
    public override string Id => "SWF0001";
    /// <inheritdoc />
    public override string PropertyName => nameof(Core.Entities.Entity.Name);
    /// <inheritdoc />
    public override Severity Severity => Severity.Warning;

    /// <inheritdoc />
    protected override async Task<ValidationResult> EvaluateAsync(WebView target, ValidationContext context)
    {
        // Except removes the target by the set's equality check, and the remaining views are
        // compared by exact name. Each duplicate view gets its own warning. For example, two views
        // named "Edit" produce two issues.
        await Task.Yield(); //Avoid sync overload ambiguity

        //Check if another view with the same name exists in the workflow
        if (target.Workflow.AllItems.OfType<WebView>().Except([target]).Where(v => v.Name == target.Name).Any())
            return new ValidationResult(Translations.ViewNamesMustBeUniqueMessage)
            {
                Message = string.Format(Translations.ViewNamesMustBeUniqueMessage, target.Name),
                PropertyMessage = string.Format(Translations.ViewNamesMustBeUniquePropertyMessage, target.Name),
            };
        return ValidationResult.ValidResult;
    }
}
