using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
/// Warns when a list sorts by an attribute owned by a class other than the list's own binding.
/// Unlike the other checks, the sort field is a single attribute rather than a path.
/// </summary>
class BoundClassShouldOwnSortFieldAnalyzer : Analyzer<List>
{
    /// <summary>
    /// Unique analyzer id.
    /// </summary>
    public override string Id => "SWF0012";

    /// <summary>
    /// Severity of the analyzer.
    /// </summary>
    public override Severity Severity => Severity.Warning;

    /// <summary>
    /// Property name of the analyzed property.
    /// </summary>
    public override string PropertyName => nameof(List.SortField);

    /// <summary>
    /// Analyzes the target list to determine if its sort field is owned by its bound class.
    /// </summary>
    /// <param name="target">List that is to be analyzed.</param>
    /// <param name="context"></param>
    /// <returns>Analysis of target class.</returns>
    protected override async Task<ValidationResult> EvaluateAsync(List target, EntityCache context)
    {
        // Yields so callers always get an asynchronous completion, even though the check does no
        // awaiting.
        await Task.Yield();
        // Only check if the attribute is not empty.
        if (target.SortField == null)
        {
            // A list with no sort field has nothing to validate.
            return ValidationResult.ValidResult;
        }

        // Prevent the sort field from referring to an attribute in another workflow class.
        var attributeClass = target.SortField.OwningClass;
        // This is a reference comparison, so a list without a binding is flagged whenever it has a
        // sort field.
        if (attributeClass != target.Binding)
        {
            // Only four message arguments are passed here because there is no parent element
            // between the list and its binding.
            return new ValidationResult(string.Empty) {
                Message = string.Format(Translations.BoundClassShouldOwnSortFieldMessage, target.SortField, target, target.Binding, attributeClass),
                PropertyMessage = string.Format(Translations.BoundClassShouldOwnSortFieldPropertyMessage, target.Binding, attributeClass)
            };
        }

        // Analysis of the target class passed the check.
        return ValidationResult.ValidResult;
    }
}
