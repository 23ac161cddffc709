/*
 * Warns when an edge leaving a wizard leads to something other than a tab bar or tab. A route end
 * that has an endpoint is first resolved through the locator to the item it names, so the check
 * concerns that destination rather than the route.
 */
namespace solroFen.Studio.Web.Validation.Workflow;

using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

internal class WizardShouldPointToTabBarAnalyzer(IValidationContextViewLocator locator) : Analyzer<WebEdge>
{
    public override string Id => "SWF0037";

    public override Severity Severity => Severity.Warning;

    public override string PropertyName => string.Empty;

    protected override async Task<ValidationResult> EvaluateAsync(WebEdge target, EntityCache context)
    {
        if (target.StartItem is not Wizard)
        {
            return ValidationResult.ValidResult;
        }

        var endpoint = target.EndItem;
        if (endpoint is Route { Endpoint: not null } endpointRoute)
        {
            endpoint = await locator.LocateItemAsync(endpointRoute.Endpoint, context, target.Project);
        }

        // A missing or unresolved end passes. A Route with no Endpoint is checked as the route
        // itself.
        if (endpoint == null || endpoint is TabBar or Tab)
        {
            return ValidationResult.ValidResult;
        }

        return new(Id)
        {
            Message = Translations.WizardShouldPointToTabBarMessage
        };
    }
}
