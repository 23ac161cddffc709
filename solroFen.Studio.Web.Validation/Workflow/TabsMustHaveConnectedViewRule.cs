using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
/// Validates that every tab has a view connected to it directly or indirectly.
/// </summary>
/// <remarks>Tabs are TabBar (sub-)pages and must have a view. The TabBars might
/// have other (sub-) TabBars, and in this case it's their responsibility to have
/// a view connection. Actions are considered end items without views.</remarks>
internal class TabsMustHaveConnectedViewRule(IValidationContextViewLocator viewLocator) : ValidationRule<Tab>
{
    private readonly IValidationContextViewLocator _viewLocator = viewLocator;

    /// <inheritdoc />
    public override string Id => "SWF0037";

    /// <inheritdoc />
    public override Severity Severity => Severity.Warning;

    /// <inheritdoc />
    public override string PropertyName => nameof(Tab.OutgoingItem);

    /// <inheritdoc />
    protected override async Task<ValidationResult> EvaluateAsync(Tab target, ValidationContext context)
    {
        // The locator follows the tab past intermediate items. Only a view counts as connected, so
        // a null result, an action, or any other item type produces the warning.
        var subsequentItem = await _viewLocator.FindSubsequentWorkflowItemAsync(target, new EntityCache(context.Entities));
        if (subsequentItem is WebView)
        {
            return ValidationResult.ValidResult;
        }

        // No property message is set, so only the general message is reported.
        return new ValidationResult(Translations.TabNeedsConnectedViewMessage)
        {
            Message = string.Format(Translations.TabNeedsConnectedViewMessage, target, target.TabBar)
        };
    }
}
