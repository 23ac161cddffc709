/*
 * Resolves a route endpoint within a project to a workflow item, and finds the item after a given
 * one, optionally filtered; unlike the validation locator it takes no entity cache.
 */
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Contract;

public interface IViewLocator
{
    Task<WorkflowItem> ResolveEndpointAsync(Endpoint route, Project project);

    Task<WorkflowItem> FindSubsequentWorkflowItemAsync(WorkflowItem workflowItem, Predicate<WorkflowItem> filter = null);
}
