using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
/// Validates that no tab points to another tab bar or wizard, resulting
/// in stepped navigation in a tab bar
/// (which could be a valid use case for master-detail views).
/// </summary>
/// <remarks>Tabs pointing to tab bars or wizards are not allowed. Actions are
/// considered end items without views.</remarks>
internal class TabsMustNotPointToTabBarsAndWizardsRule(IValidationContextViewLocator locator) : ValidationRule<Tab>
{
    /// <inheritdoc/>
    public override string Id => "SWF0040";
    /// <inheritdoc/>
    public override Severity Severity => Severity.Warning;
    /// <inheritdoc/>
    public override string PropertyName => nameof(Tab.OutgoingItem);
    /// <inheritdoc/>
    protected override async Task<ValidationResult> EvaluateAsync(Tab target, ValidationContext context)
    {
        // The check is on the item the locator resolves, not on the tab's direct outgoing item. A
        // null result or a plain view passes.
        WorkflowItem? subsequentItem = await locator.FindSubsequentWorkflowItemAsync(target, new EntityCache(context.Entities));
        if (subsequentItem is TabBar || subsequentItem is Wizard)
        {
            string type = Translations.TabBar;
            // Wizard takes priority in the label. Tab bar is the default because only these two
            // types reach this branch.
            if (subsequentItem is Wizard)
                type = Translations.Wizard;
            // Both the message and the property message use the same format, with four arguments:
            // tab, tab bar, type label and target item.
            return new ValidationResult(Translations.TabPointsToTabBarOrWizardMessage)
            {
                Message = string.Format(Translations.TabsMustNotPointToTabBarsAndWizardsMessage, target, target.TabBar, type, subsequentItem),
                PropertyMessage = string.Format(Translations.TabsMustNotPointToTabBarsAndWizardsMessage, target, target.TabBar, type, subsequentItem)
            };
        }
        return ValidationResult.ValidResult;
    }
}
