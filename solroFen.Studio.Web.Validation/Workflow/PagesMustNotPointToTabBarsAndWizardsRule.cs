/*
 * Reports, at info level, a page whose next workflow item is a tab bar or a wizard. The locator
 * finds that item from the page and a cache of the context's entities. The message names the page,
 * its wizard, the translated kind of the next item and the item itself.
 */
namespace solroFen.Studio.Web.Validation.Workflow;

using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using Entities;
using Web.Contract;
using Properties;

internal class PagesMustNotPointToTabBarsAndWizardsRule : ValidationRule<Page>
{
    private readonly IValidationContextViewLocator _locator;

    public PagesMustNotPointToTabBarsAndWizardsRule(IValidationContextViewLocator locator)
    {
        _locator = locator;
    }

    public override string Id => "SWF0041";

    public override Severity Severity => Severity.Info;

    public override string PropertyName => nameof(Entities.Page.OutgoingItem);

    protected override async Task<ValidationResult> EvaluateAsync(Page target, ValidationContext context)
    {
        var subsequentItem = await _locator.FindSubsequentWorkflowItemAsync(target, new EntityCache(context.Entities));
        if (subsequentItem is TabBar or Wizard)
        {
            // The label starts as tab bar and is switched only for a wizard, since the outer test
            // admits just those two types.
            var subsequentItemType = Translations.TabBar;
            if (subsequentItem is Wizard)
            {
                subsequentItemType = Translations.Wizard;
            }

            return new ValidationResult(string.Empty)
            {
                Message = string.Format(Translations.PagesMustNotPointToTabBarsAndWizardsMessage, target, target.Wizard, subsequentItemType, subsequentItem),
                PropertyMessage = string.Format(Translations.PagesMustNotPointToTabBarsAndWizardsMessage, target, target.Wizard, subsequentItemType, subsequentItem)
            };
        }
        return ValidationResult.ValidResult;
    }
}
