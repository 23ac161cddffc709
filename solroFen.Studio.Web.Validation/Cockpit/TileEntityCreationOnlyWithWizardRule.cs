/*
 * Requires route tiles in one of the entity-creation route modes to point at a wizard. The
 * endpoint is resolved through the injected view locator with a fresh entity cache. An error
 * naming the tile is reported when the resolved item is anything other than a Wizard.
 */
using System;
using System.Threading.Tasks;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Cockpit;

internal class TileEntityCreationOnlyWithWizardRule : ValidationRule<Tile>
{
    private readonly IValidationContextViewLocator _viewLocator;

    public TileEntityCreationOnlyWithWizardRule(IValidationContextViewLocator viewLocator)
    {
        _viewLocator = viewLocator;
    }

    public override string Id => "SCP0031";
    public override Severity Severity => Severity.Error;
    public override string PropertyName => "RouteMode";

    protected override async Task<ValidationResult> EvaluateAsync(Tile target, ValidationContext context)
    {
        if (target.Action.Type != ActionType.Route)
        {
            return ValidationResult.ValidResult;
        }

        // Any of these five modes counts as entity creation; a route tile in any other mode passes
        // without its endpoint being resolved.
        if (target.RouteMode is not (RouteMode.EntityCreation
            or RouteMode.EntityCreationAssociation
            or RouteMode.EntityCreationUpload
            or RouteMode.EntityCreationAssociationWithHold
            or RouteMode.EntityCreationWithActivation))
        {
            return ValidationResult.ValidResult;
        }

        // With no endpoint there is nothing to resolve, so the tile passes.
        if (target.Endpoint == null)
        {
            return ValidationResult.ValidResult;
        }

        var item = await _viewLocator.LocateItemAsync(target.Endpoint, new EntityCache(context.Entities), target.Project);
        // An endpoint the locator cannot resolve passes here; only a found item of the wrong kind
        // is reported.
        if (item != null)
        {
            if (item is not Wizard)
            {
                return new ValidationResult()
                {
                    Message = string.Format(Translations.TileEntityCreationOnlyWithWizardMessage, target.Name),
                    PropertyMessage = string.Format(Translations.EntityCreationOnlyWithWizardPropertyMessage),
                };
            }

        }

        return ValidationResult.ValidResult;
    }
}
