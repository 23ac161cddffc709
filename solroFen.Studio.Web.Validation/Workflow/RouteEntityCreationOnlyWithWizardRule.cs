/*
 * Warns when a route using one of five object-creating, choosing, searching or tree-navigating
 * modes does not lead to a wizard. The locator finds the next workflow item; a route with neither
 * that item nor an endpoint passes. If the next item is a wizard and an endpoint exists, the
 * endpoint is resolved and its workflow is searched by view name for the reached view, which must
 * also be a wizard.
 */
using solroFen.Studio.Core.Entities.Classes;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Validation.Workflow;

using Web.Contract;
using Properties;

internal class RouteEntityCreationOnlyWithWizardRule : ValidationRule<Route>
{
    private readonly IValidationContextViewLocator _viewLocator;

    public RouteEntityCreationOnlyWithWizardRule(IValidationContextViewLocator viewLocator)
    {
        _viewLocator = viewLocator;
    }

    public override string Id => "SWF0042";

    public override Severity Severity => Severity.Warning;

    public override string PropertyName => nameof(Route.RouteMode);

    protected override async Task<ValidationResult> EvaluateAsync(Route target, ValidationContext context)
    {
        // Every other route mode is outside this rule.
        if (target.RouteMode is not (RouteMode.CreateNewObject or 
                                     RouteMode.ChooseRelatedObject or 
                                     RouteMode.CreateNewRowAndGoToSortedPosition or 
                                     RouteMode.GoToTreeNode or 
                                     RouteMode.SearchObject))
        {
            return ValidationResult.ValidResult;
        }

        var subsequentItem = await _viewLocator.FindSubsequentWorkflowItemAsync(target, new EntityCache(context.Entities));

        if (subsequentItem is null && target.Endpoint is null)
        {
            return ValidationResult.ValidResult;
        }

        // This also fires when no next item is found but an endpoint is set.
        if (subsequentItem is not Wizard)
        {
            return new ValidationResult(string.Empty)
            {
                Message = string.Format(Translations.RouteEntityCreationOnlyWithWizardMessage, target.Name),
                PropertyMessage = string.Format(Translations.EntityCreationOnlyWithWizardPropertyMessage)
            };
        }

        var routeTarget = target.Endpoint switch {
            null => null,
            _ => await _viewLocator.LocateItemAsync(target.Endpoint, new EntityCache(context.Entities), target.Project)
        };

        // An endpoint that resolves to nothing passes; otherwise the check moves to the workflow
        // that owns the resolved item.
        return routeTarget switch
        {
            null => ValidationResult.ValidResult,
            _ => CheckReferencedView(target, routeTarget.Workflow)
        };
    }

    private ValidationResult CheckReferencedView(Route target, solroFen.Studio.Core.Entities.Workflow.Workflow? referencedWorkflow)
    {
        if (referencedWorkflow is null || target.Endpoint is null)
        {
            return ValidationResult.ValidResult;
        }

        // The first item whose name equals the endpoint's view name is taken, and a name with no
        // match passes.
        var viewToBeChanged = referencedWorkflow.AllItems.FirstOrDefault(i => i.Name == target.Endpoint.ViewName);
        
        if (viewToBeChanged is null)
        {
            return ValidationResult.ValidResult;
        }
        
        // Only a wizard found here passes; any other view gets the same warning as a route whose
        // next item is not a wizard.
        return viewToBeChanged switch
        {
            Wizard => ValidationResult.ValidResult,
            _ => new ValidationResult(string.Empty)
            {
                Message = string.Format(Translations.RouteEntityCreationOnlyWithWizardMessage, target.Name),
                PropertyMessage = string.Format(Translations.EntityCreationOnlyWithWizardPropertyMessage)
            }
        };
    }
}
