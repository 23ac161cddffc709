using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
/// Warns when a title element that shows an attribute uses one owned by a class other than the one
/// bound to its bar view. Only the first attribute of the path is compared.
/// </summary>
class BoundClassShouldOwnTitleAnalyzer : Analyzer<TitleElement>
{
    /// <summary>
    /// Unique analyzer id.
    /// </summary>
    public override string Id => "SWF0015";

    /// <summary>
    /// Severity of the analyzer.
    /// </summary>
    public override Severity Severity => Severity.Warning;

    /// <summary>
    /// Property name of the analyzed property.
    /// </summary>
    public override string PropertyName => nameof(TitleElement.Attribute);

    /// <summary>
    /// Analyzes the target title element to determine if its attribute is owned by the bound class of its view.
    /// </summary>
    /// <param name="target">Title that is to be analyzed.</param>
    /// <param name="context"></param>
    /// <returns>Analysis of target class.</returns>
    protected override async Task<ValidationResult> EvaluateAsync(TitleElement target, EntityCache context)
    {
        // Yields so the evaluation always completes asynchronously, even though nothing below
        // awaits.
        await Task.Yield();
        // A string-type title shows literal text, so any leftover attribute is ignored. Missing or
        // empty paths also pass.
        if (target.Type == TitleElementType.String || target.Attribute == null || target.Attribute.Attributes.Length == 0)
        {
            return ValidationResult.ValidResult;
        }

        // Prevent the title element from referring to an attribute in another workflow class.
        var attributeClass = target.Attribute.Attributes[0].OwningClass;
        // Compared by reference against the bar view's binding.
        if (attributeClass != target.BarView.Binding)
        {
            // Unlike the sibling analyzers, the element itself is not passed to the message, only
            // its attribute, bar view, binding and owning class.
            return new ValidationResult(string.Empty) {
                Message = string.Format(Translations.BoundClassShouldOwnTitleMessage, target.Attribute, target.BarView, target.BarView.Binding, attributeClass),
                PropertyMessage = string.Format(Translations.BoundClassShouldOwnTitlePropertyMessage, target.BarView.Binding, attributeClass)
            };
        }

        // Analysis of the target class passed the check.
        return ValidationResult.ValidResult;
    }
}
