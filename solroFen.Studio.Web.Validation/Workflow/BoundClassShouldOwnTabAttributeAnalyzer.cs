using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
/// Warns when a tab's child list starts on an attribute owned by a class other than the one bound
/// to the tab bar. Only the first attribute in the path is checked.
/// </summary>
class BoundClassShouldOwnTabAttributeAnalyzer : Analyzer<Tab>
{
    /// <summary>
    /// Unique analyzer id.
    /// </summary>
    public override string Id => "SWF0017";

    /// <summary>
    /// Severity of the analyzer.
    /// </summary>
    public override Severity Severity => Severity.Warning;

    /// <summary>
    /// Property name of the analyzed property.
    /// </summary>
    public override string PropertyName => nameof(Tab.ChildList);

    /// <summary>
    /// Analyzes the target tab to determine if its child list is owned by the bound class of its tab bar.
    /// </summary>
    /// <param name="target">Tab that is to be analyzed.</param>
    /// <param name="context"></param>
    /// <returns>Analysis of target class.</returns>
    protected override async Task<ValidationResult> EvaluateAsync(Tab target, EntityCache context)
    {
        // Yields so the evaluation always finishes asynchronously, even though nothing below
        // awaits.
        await Task.Yield();
        // Only check if the attribute is not empty.
        if (target.ChildList == null || target.ChildList.Attributes.Length == 0)
        {
            // A missing child list, or one with an empty attribute path, always passes.
            return ValidationResult.ValidResult;
        }

        // Prevent the tab from referring to an attribute in another workflow class.
        var attributeClass = target.ChildList.Attributes[0].OwningClass;
        // The tab is checked against its tab bar's binding, not a binding of its own.
        if (attributeClass != target.TabBar.Binding)
        {
            // The arguments are the child list, tab, tab bar, binding and owning class, matching
            // the translated placeholders.
            return new ValidationResult(string.Empty) {
                Message = string.Format(Translations.BoundClassShouldOwnTabMessage, target.ChildList, target, target.TabBar, target.TabBar.Binding, attributeClass),
                PropertyMessage = string.Format(Translations.BoundClassShouldOwnTabPropertyMessage, target.TabBar.Binding, attributeClass)
            };
        }

        // Analysis of the target class passed the check.
        return ValidationResult.ValidResult;
    }
}
