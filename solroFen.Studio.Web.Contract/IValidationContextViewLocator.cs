/*
 * Finds workflow items during validation, working against an EntityCache context. It resolves an
 * endpoint within a project to a workflow item, and finds the item that follows a given one,
 * optionally restricted by a predicate.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Contract;

public interface IValidationContextViewLocator
{
    Task<WorkflowItem> LocateItemAsync(Endpoint endpoint,EntityCache context, Project project);

    Task<WorkflowItem> FindSubsequentWorkflowItemAsync(WorkflowItem workflowItem, EntityCache context, Predicate<WorkflowItem> filter = null);
}
