/*
 * Reports, at information level, a tab whose ChildList starts with an attribute owned by a class
 * other than the containing tab bar's binding class. Only the tab and its own tab bar are
 * consulted, and the first element of ChildList.Attributes decides the owning class.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
/// Tab attributes must use the tab bar's binding class.
/// This rule is strictly view-local and does not follow workflow edges across functions.
/// </summary>
internal class BoundClassShouldOwnTabAttributeRule : ValidationRule<Tab>
{
    public override string Id => "SWF0017";
    public override Severity Severity => Severity.Information;
    public override string PropertyName => "ChildList";

    protected override async Task<ValidationResult> EvaluateAsync(Tab target, ValidationContext context)
    {
        await Task.Yield();

        // A missing ChildList, or one with no attributes, passes without a result.
        if (target.ChildList == null || target.ChildList.Attributes.Length == 0)
        {
            return ValidationResult.ValidResult;
        }

        // Only the first attribute of ChildList is checked against the tab bar's binding; later
        // entries are ignored.
        var attributeClass = target.ChildList.Attributes[0].OwningClass;
        if (attributeClass != target.TabBar.Binding)
        {
            // The arguments run ChildList, tab, tab bar, binding class and owning class; the
            // PropertyMessage uses only the two classes.
            return new ValidationResult("")
            {
                Message = string.Format(Properties.Translations.BoundClassShouldOwnTabMessage,
                    target.ChildList,
                    target,
                    target.TabBar,
                    target.TabBar.Binding,
                    attributeClass),
                PropertyMessage = string.Format(Properties.Translations.BoundClassShouldOwnTabPropertyMessage,
                    target.TabBar.Binding,
                    attributeClass)
            };
        }

        return ValidationResult.ValidResult;
    }
}
