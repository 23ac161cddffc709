using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
/// Warns when a page's child list starts on an attribute owned by a class other than the one bound
/// to the page's wizard. Only the first attribute of the path is compared.
/// </summary>
class BoundClassShouldOwnPageAttributeAnalyzer : Analyzer<Page>
{
    /// <summary>
    /// Unique analyzer id.
    /// </summary>
    public override string Id => "SWF0016";

    /// <summary>
    /// Severity of the analyzer.
    /// </summary>
    public override Severity Severity => Severity.Warning;

    /// <summary>
    /// Property name of the analyzed property.
    /// </summary>
    public override string PropertyName => nameof(Page.ChildList);

    /// <summary>
    /// Analyzes the target page to determine if its child list is owned by the bound class of its wizard.
    /// </summary>
    /// <param name="target">Page that is to be analyzed.</param>
    /// <param name="context"></param>
    /// <returns>Analysis of target class.</returns>
    protected override async Task<ValidationResult> EvaluateAsync(Page target, EntityCache context)
    {
        // Yields so the evaluation always runs asynchronously, even though nothing below awaits.
        await Task.Yield();
        // Only check if the attribute is not empty.
        if (target.ChildList == null || target.ChildList.Attributes.Length == 0)
        {
            // A missing child list, or one with an empty attribute path, is always valid.
            return ValidationResult.ValidResult;
        }

        // Prevent the page from referring to an attribute in another workflow class.
        var attributeClass = target.ChildList.Attributes[0].OwningClass;
        // Compared by reference against the wizard's binding, not the page's own, so pages are
        // checked against their parent.
        if (attributeClass != target.Wizard.Binding)
        {
            // The format arguments are the child list, page, wizard, binding and owning class, in
            // the order the translated message expects.
            return new ValidationResult(string.Empty) {
                Message = string.Format(Translations.BoundClassShouldOwnPageMessage, target.ChildList, target, target.Wizard, target.Wizard.Binding, attributeClass),
                PropertyMessage = string.Format(Translations.BoundClassShouldOwnPagePropertyMessage, target.Wizard.Binding, attributeClass)
            };
        }

        // Analysis of the target class passed the check.
        return ValidationResult.ValidResult;
    }
}
