/*
 * Warns when a route in one of five modes leads to something other than a Wizard. The locator
 * first finds the next workflow item after the route, and if that item exists and is not a Wizard,
 * the warning is returned at once. Otherwise, when the route names an endpoint, the endpoint's
 * item is located. Its workflow is then searched for the item named by the endpoint's view name,
 * and that item must be a Wizard.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow;

internal class RouteEntityCreationOnlyWithWizardAnalyzer(IValidationContextViewLocator viewLocator)
    : Analyzer<Route>
{
    public override string Id => "SWF0028";

    public override global::solroFen.Studio.Core.Entities.Issues.Severity Severity =>
        global::solroFen.Studio.Core.Entities.Issues.Severity.Warning;

    public override string PropertyName => nameof(Route.RouteMode);

    protected override async Task<global::solroFen.Studio.Core.Entities.Issues.ValidationResult>
        EvaluateAsync(Route target, global::solroFen.Studio.Core.Entities.EntityCache context)
    {
        WorkflowItem routeTarget = null;
        
        // The trailing "is false" applies to the whole pattern, so the early valid result is taken
        // when the mode is none of Create, Edit, Display, View or Copy; only those five modes go
        // on to the checks below.
        if (target.RouteMode is RouteMode.Create 
            or RouteMode.Edit 
            or RouteMode.Display 
            or RouteMode.View 
            or RouteMode.Copy is false)
        {
            return ValidationResult.ValidResult;
        }
        
        var leaf = await viewLocator.FindSubsequentWorkflowItemAsync(target, context);
        
        // With neither a following item nor an endpoint there is no destination to inspect.
        if (leaf == null && target.Endpoint == null )
            return ValidationResult.ValidResult;
        
        
        // A following item that is a Wizard passes this test; when no item was found, control
        // falls through to the endpoint lookup below.
        if (leaf is not null and not Wizard)
        {
            return new ValidationResult
            {
                Message = string.Format(Translations.RouteEntityCreationOnlyWithWizardMessage,
                    target.Name),
                PropertyMessage = string.Format(Translations.EntityCreationOnlyWithWizardPropertyMessage)
            };
        }
        
        //This Route does not have any outgoing edges, so "leaf" wouldn't have been found. So check the referenced View (via its Header) if we can find the referenced workflow and do the check in there.
        if (target.Endpoint != null)
            routeTarget = await viewLocator.LocateItemAsync(target.Endpoint, context, target.Project);

        // If the endpoint cannot be located, the route is treated as valid.
        return routeTarget != null ? CheckReferencedView(target, routeTarget.Workflow) : ValidationResult.ValidResult;
    }

    /// <summary>
    /// Finds the entry item by exact name match against the endpoint's view name. An unknown
    /// workflow, a missing endpoint or no item of that name all count as valid; only a found item
    /// that is not a Wizard is reported, with the same messages as the following-item check.
    /// </summary>
    private ValidationResult CheckReferencedView(
        Route target, 
        global::solroFen.Studio.Core.Entities.Workflow.Workflow referencedWorkflow)
    {
        if (referencedWorkflow != null && target.Endpoint != null)
        {
            var entryItem = referencedWorkflow.AllItems.FirstOrDefault(i => i.Name == target.Endpoint.ViewName);
            if (entryItem == null)
                return ValidationResult.ValidResult;

            if (entryItem is not Wizard)
            {
                return new ValidationResult
                {
                    Message = string.Format(Translations.RouteEntityCreationOnlyWithWizardMessage,
                        target.Name),
                    PropertyMessage = string.Format(Translations.EntityCreationOnlyWithWizardPropertyMessage)
                };
            }
        }

        return ValidationResult.ValidResult;
    }
}
