using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
/// Validates that every wizard points to a tab bar or tab (or nothing).
/// </summary>
/// <remarks>Wizards limit their visual representation to consecutively accessible tabs.
/// It is a modelling violation if the next step is not a tabbar or a tab (or an end),
/// as then the selected tab in the wizard might not have a connected view.
/// According to the modelling conventions this is an error.</remarks>
internal class WizardShouldPointToTabBarRule(IValidationContextViewLocator locator) : ValidationRule<WebEdge>
{
    private readonly IValidationContextViewLocator _locator = locator;

    /// <inheritdoc />
    public override string Id => "SWF0043";

    /// <inheritdoc />
    public override Severity Severity => Severity.Error;

    /// <inheritdoc />
    public override string PropertyName => string.Empty;

    /// <inheritdoc />
    protected override async Task<ValidationResult> EvaluateAsync(WebEdge target, ValidationContext context)
    {
        // Only edges that start at a wizard are checked. All other edges pass.
        if (target.StartItem is not Wizard)
            return ValidationResult.ValidResult;
        //Wizards must not point to a non-tabbar view.
        WorkflowItem? subsequentItem = target.EndItem;
        // An edge into a route that has an endpoint is judged by the item that endpoint resolves
        // to, which may lie in another workflow of the project. A route without an endpoint is
        // judged as the route itself and is flagged.
        if (subsequentItem is Route route && (route.Endpoint != null))
            subsequentItem = await _locator.LocateItemAsync(route.Endpoint, new EntityCache(context.Entities), target.Project);
        // A null target counts as the allowed end of the wizard. This covers both an edge with no
        // end item and an endpoint the locator cannot resolve.
        if (subsequentItem == null || subsequentItem is TabBar || subsequentItem is Tab)
            return ValidationResult.ValidResult;
        return new ValidationResult(Translations.WizardShouldPointToTabBarMessage)
        {
            Message = Translations.WizardShouldPointToTabBarMessage
        };
    }
}
