/*
 * Defines asynchronous lookups over mobile workflow items. One resolves the item an endpoint
 * refers to in a project, and the other finds an item's successors. Both can take optional
 * LocateOptions.
 */
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract;

public interface IWorkflowItemLocator
{
    Task<MobileWorkflowItem?> ResolveEndpointAsync(Endpoint route, Project project, LocateOptions? options = null);

    Task<IEnumerable<MobileWorkflowItem>> FindSuccessorsAsync(MobileWorkflowItem item, LocateOptions? options = null);
}
