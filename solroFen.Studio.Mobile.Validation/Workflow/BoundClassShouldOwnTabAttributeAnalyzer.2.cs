/*
 * Warns for MWF0014 when the first element of a tab's child-list chain is owned by a class other
 * than its tab bar's Binding; the failing result is built with the identifier string Workflow.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow;

internal class BoundClassShouldOwnTabAttributeAnalyzer : Analyzer<Tab>
{
    public override string Id => "MWF0014";

    public override Severity Severity => Severity.Warning;

    public override string PropertyName => nameof(Tab.ChildList);

    protected override async Task<ValidationResult> EvaluateAsync(Tab target, EntityCache context)
    {
        await Task.Yield();

        // A null or empty child list gives nothing to compare, so the tab passes.
        if (target.ChildList == null || target.ChildList.Attributes.Length == 0)
        {
            return ValidationResult.ValidResult;
        }

        var attributeClass = target.ChildList.Attributes[0].OwningClass;

        // The tab must have a TabBar; the message carries the child list, the tab, the tab bar,
        // the binding and the owner.
        if (attributeClass != target.TabBar.Binding)
        {
            // nameof(Translations.Workflow) is the literal name Workflow, not the translated text.
            return new ValidationResult(nameof(Translations.Workflow))
            {
                Message = string.Format(
                    Translations.BoundClassShouldOwnTabMessage,
                    target.ChildList,
                    target,
                    target.TabBar,
                    target.TabBar.Binding,
                    attributeClass),
                PropertyMessage = string.Format(
                    Translations.BoundClassShouldOwnTabPropertyMessage,
                    target.TabBar.Binding,
                    attributeClass)
            };
        }

        return ValidationResult.ValidResult;
    }
}
