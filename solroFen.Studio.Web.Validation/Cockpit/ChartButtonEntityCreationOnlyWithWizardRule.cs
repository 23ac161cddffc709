/*
 * Warns when a chart button creates an entity through a route or link whose endpoint resolves to
 * something other than a wizard. The checks run from cheapest to costliest, and each returns valid
 * early. As a result, the view locator is called only for create-entity buttons that have one of
 * the listed route modes and an endpoint.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;
using System.Threading.Tasks;

namespace solroFen.Studio.Web.Validation.Cockpit;

internal class ChartButtonEntityCreationOnlyWithWizardRule(IValidationContextViewLocator viewLocator) : ValidationRule<ChartButton>
{
    private readonly IValidationContextViewLocator _viewLocator = viewLocator;

    public override string Id => "SCP0032";

    public override Severity Severity => Severity.Warning;

    public override string PropertyName { get; } = nameof(ChartButton.RouteMode);

    protected override async Task<ValidationResult> EvaluateAsync(ChartButton target, ValidationContext context)
    {
        if (target.Action.Type != Web.Entities.ActionType.CreateEntity)
            return ValidationResult.ValidResult;

        // Any route mode other than these five is valid.
        if (target.RouteMode is not (RouteMode.Route or RouteMode.LinkTo or
            RouteMode.RouteWithPrefix or RouteMode.LinkToWithPrefix or RouteMode.RoutePageToWithPrefix))
        {
            return ValidationResult.ValidResult;
        }

        if (target.Endpoint is null)
            return ValidationResult.ValidResult;

        // A new EntityCache over the context's entities is built on each call, and an endpoint the
        // locator cannot resolve counts as valid.
        var item = await _viewLocator.LocateItemAsync(target.Endpoint, new EntityCache(context.Entities), target.Project);
        if (item is null)
            return ValidationResult.ValidResult;

        // Only a resolved item that is not a Wizard is reported.
        if (item is not Wizard)
        {
            return new(Id)
            {
                Message = string.Format(Translations.ChartButtonEntityCreationOnlyWithWizardMessage, target.Name),
                PropertyMessage = string.Format(Translations.EntityCreationOnlyWithWizardPropertyMessage),
            };
        }

        return ValidationResult.ValidResult;
    }
}
