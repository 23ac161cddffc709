/*
 * Reports an info-level issue when the workflow item that follows a page, as found by the injected
 * locator over the context's entities, is not a web view.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;

namespace solroFen.Studio.Web.Validation.Workflow;

using Entities;
using Web.Contract;
using Properties;

internal class PagesMustHaveConnectedViewRule : ValidationRule<Page>
{
    private readonly IValidationContextViewLocator _viewLocator;

    public PagesMustHaveConnectedViewRule(IValidationContextViewLocator viewLocator)
    {
        _viewLocator = viewLocator;
    }

    public override string Id => "SWF0038";

    public override Severity Severity => Severity.Info;

    /// <summary>
    /// The issue is attached to the page's outgoing item, the link that decides which item follows.
    /// </summary>
    public override string PropertyName => nameof(Entities.Page.OutgoingItem);

    /// <summary>
    /// Only a web view counts as a following view; a null result or any other item type yields the
    /// info message.
    /// </summary>
    protected override async Task<ValidationResult> EvaluateAsync(Page target, ValidationContext context)
    {
        // A new entity cache over the context's entities is built on each evaluation and passed to
        // the locator.
        var subsequentItem = await _viewLocator.FindSubsequentWorkflowItemAsync(target, new EntityCache(context.Entities));
        if (subsequentItem is WebView)
        {
            return ValidationResult.ValidResult;
        }
        // The message is formatted with the page and the wizard that owns it.
        return new ValidationResult(string.Empty)
        {
            Message = string.Format(Translations.PageNeedsConnectedViewMessage, target, target.Wizard)
        };
    }
}
