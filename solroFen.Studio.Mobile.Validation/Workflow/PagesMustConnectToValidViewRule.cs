/*
 * Checks where a page leads, using the workflow locator to find its successors among the context's
 * entities. If a page reaches a tab bar or a wizard, it fails with a message naming the first such
 * item and its kind. Otherwise, reaching anything that is not a mobile view fails with a generic
 * message. A page whose successors are all views, or that has none, passes.
 */
using System.Linq;
using System.Threading.Tasks;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;
using M = solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
    internal class PagesMustConnectToValidViewRule : ValidationRule<Page>
    {
        private readonly IWorkflowItemLocator _locator;
        public PagesMustConnectToValidViewRule(IWorkflowItemLocator locator)
        {
            _locator = locator;
        }
        public override string Id => "MWF0011";
        public override Severity Severity => Severity.Error;
        public override string PropertyName => "OutgoingItem";
        protected override async Task<ValidationResult> EvaluateAsync(Page target, ValidationContext context)
        {
            // No filter is passed, so every kind of successor is returned and can be tested below.
            var successors = await _locator.FindSuccessorsAsync(target, new LocateOptions { Cache = new EntityCache(context.Entities) });
            if (successors.Any(s => s is TabBar || s is Wizard))
            {
                var item = successors.FirstOrDefault(s => s is TabBar || s is Wizard);
                // The label defaults to tab bar and switches to wizard only when the first
                // matching item is a Wizard.
                var parent = Translations.TabBar;
                if (item is Wizard)
                {
                    parent = Translations.Wizard;
                }
                return new ValidationResult(Id)
                {
                    Message = string.Format(Translations.PagesMustNotPointToTabBarsAndWizardsMessage, target, target.Wizard, parent, item),
                    PropertyMessage = string.Format(Translations.PagesMustNotPointToTabBarsAndWizardsMessage, target, target.Wizard, parent, item)
                };
            }
            // This check runs only after the tab bar and wizard case is ruled out, so a page
            // hitting both problems gets the first message.
            if (successors.Any(s => s is not MobileView))
            {
                return new ValidationResult(Id)
                {
                    Message = string.Format(Translations.PageNeedsConnectedViewMessage, target, target.Wizard),
                };
            }
            return ValidationResult.ValidResult;
        }
    }
}
