/*
 * Flags tabs or pages whose workflow continues straight into a tab bar or wizard. The locator
 * resolves the next workflow item after the target. When that item is a TabBar or Wizard, a
 * suggestion names the tab or page, its container, the localized kind of the found item and the
 * item itself. Anything else, or a target that is not an ITab, passes.
 */
namespace solroFen.Studio.Web.Validation.Workflow;

using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Entities.Interfaces;
using solroFen.Studio.Web.Validation.Properties;

internal class TabsOrPagesMustNotPointToTabBarsAndWizardsAnalyzer(IValidationContextViewLocator locator) : Analyzer<WebEdge>
{
    public override string Id => "SWF0036";

    public override Severity Severity => Severity.Suggestion;

    public override string PropertyName => nameof(WebEdge.OutgoingItem);

    protected override async Task<ValidationResult> EvaluateAsync(WebEdge target, EntityCache context)
    {
        if (target is not ITab tabItem)
        {
            return ValidationResult.ValidResult;
        }

        var interactiveTarget = await locator.FindSubsequentWorkflowItemAsync(target, context)!;
        if (interactiveTarget is TabBar or Wizard)
        {
            // Starts with the tab bar label and switches to the wizard label only when the found
            // item is a Wizard.
            var root = Translations.TabBar;
            if (interactiveTarget is Wizard)
            {
                root = Translations.Wizard;
            }

            if (tabItem is Tab tab)
            {
                return new(Id)
                {
                    Message = string.Format(Translations.TabsMustNotPointToTabBarsAndWizardsMessage, tab, tab.TabBar, root, interactiveTarget),
                    PropertyMessage = string.Format(Translations.TabsMustNotPointToTabBarsAndWizardsMessage, tab, tab.TabBar, root, interactiveTarget)
                };
            }
            else if (tabItem is Page page)
            {
                // A Page reports its Wizard as the container, in the same message format as a Tab.
                return new(Id)
                {
                    Message = string.Format(Translations.TabsMustNotPointToTabBarsAndWizardsMessage, page, page.Wizard, root, interactiveTarget),
                    PropertyMessage = string.Format(Translations.TabsMustNotPointToTabBarsAndWizardsMessage, page, page.Wizard, root, interactiveTarget)
                };
            }
        }

        // Also reached by an ITab that is neither Tab nor Page, even when it points at a tab bar
        // or wizard.
        return ValidationResult.ValidResult;
    }
}
