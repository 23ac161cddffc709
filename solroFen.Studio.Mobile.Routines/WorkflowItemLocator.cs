using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Entities;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace solroFen.Studio.Mobile.Routines;

/// <summary>
/// Provides methods to locate successors starting from a specific workflow item or resolve an endpoint.
/// </summary>
/// <remarks>The <see cref="WorkflowItemLocator" /> class is responsible for traversing and locating workflow
/// items based on specified conditions. It supports operations such as finding successors of a workflow item and
/// resolving endpoints to their corresponding workflow items. This class relies on an
/// <see cref="IMobileWorkflowRepository" /> for accessing workflow data.</remarks>
public class WorkflowItemLocator : IWorkflowItemLocator
{
    private readonly IMobileWorkflowRepository _repository;

    /// <summary>
    /// Initializes a new instance of the <see cref="WorkflowItemLocator" /> class.
    /// </summary>
    /// <param name="repository">The repository providing access to mobile workflow data.</param>
    public WorkflowItemLocator(IMobileWorkflowRepository repository)
    {
        _repository = repository;
    }

    /// <summary>
    /// Gets all workflow item successors that match the specified filter.
    /// </summary>
    /// <param name="item">The starting workflow item to locate successors for.</param>
    /// <returns>A collection of matching workflow items.</returns>
    public async Task<IEnumerable<MobileWorkflowItem>> FindSuccessorsAsync(MobileWorkflowItem item, LocateOptions options = null)
    {
        var strategy = new LoadWorkflowStrategy(_repository);
        // Without a cache in the options, workflows are loaded straight from the repository; with
        // one, loads go through the cache first.
        ILocateWorkflowStrategy cachedStrategy = options?.Cache == null ? strategy : new CacheWorkflowStrategy(strategy, options.Cache);
        return await FindSuccessorsCoreAsync(
            item,
            options?.Filter ?? (_ => true),
            cachedStrategy, []);
    }

    /// <summary>
    /// Gets all workflow item successors that match the specified filter.
    /// </summary>
    /// <param name="item">The starting workflow item to locate successors for.</param>
    /// <param name="filter">A delegate to filter the workflow items.</param>
    /// <param name="visited">A collection of visited workflow item ids.</param>
    /// <returns>A collection of matching workflow items.</returns>
    private async Task<IEnumerable<MobileWorkflowItem>> FindSuccessorsCoreAsync(MobileWorkflowItem item, System.Predicate<MobileWorkflowItem> filter, ILocateWorkflowStrategy strategy, List<MobileWorkflowItem> visited)
    {
        // The visited list stops endless recursion when control flow loops back, for example A to
        // B to A; an item already seen contributes no successors.
        if (visited.Contains(item))
        {
            return [];
        }

        visited.Add(item);

        // The item itself and all its nested items are scanned, so control flow leaving a child
        // (such as a branch inside a container) counts as a successor of the parent.
        var items = new MobileWorkflowItem[] { item }.Concat(item.AllItems.OfType<MobileWorkflowItem>());
        var successors = new List<MobileWorkflowItem>();
        foreach (MobileWorkflowItem directChild in items)
        {
            MobileWorkflowItem successor = directChild.OutgoingControlItem;
            // A route is never returned itself; it is replaced by the root item it points to,
            // which may sit in another workflow. An unresolved route yields no successor.
            if (successor is Route route)
            {
                successor = await ResolveEndpointCoreAsync(route.Endpoint, route.Project, strategy);
            }

            if (successor != null)
            {
                // Matching successors end the search on that path; non-matching ones are walked
                // through so that the next matching items beyond them are found.
                if (filter(successor))
                {
                    successors.Add(successor);
                }
                else
                {
                    IEnumerable<MobileWorkflowItem> sub = await FindSuccessorsCoreAsync(successor, filter, strategy, visited);
                    successors.AddRange(sub);
                }
            }
        }

        return successors;
    }

    /// <summary>
    /// Resolves the specified endpoint and returns the root workflow item associated with it.
    /// </summary>
    /// <param name="route">The endpoint to resolve.</param>
    public async Task<MobileWorkflowItem> ResolveEndpointAsync(Endpoint route, Project project, LocateOptions options = null)
    {
        if (route == null)
        {
            return null;
        }

        var strategy = new LoadWorkflowStrategy(_repository);
        ILocateWorkflowStrategy cachedStrategy = options?.Cache == null ? strategy : new CacheWorkflowStrategy(strategy, options.Cache);
        return await ResolveEndpointCoreAsync(route, project, cachedStrategy);
    }

    /// <summary>
    /// Resolves the specified endpoint and returns the root workflow item associated with it.
    /// </summary>
    /// <param name="route">The endpoint to resolve.</param>
    private async Task<MobileWorkflowItem> ResolveEndpointCoreAsync(Endpoint route, Project project, ILocateWorkflowStrategy strategy)
    {
        if (route == null)
        {
            return null;
        }

        Workflow workflow = await GetWorkflowAsync(route, project, strategy);
        if (workflow == null)
        {
            return null;
        }

        // The endpoint's item name picks a root item in the target workflow; null is returned if
        // none has that name.
        MobileRootWorkflowItem rootItem = workflow.Items.OfType<MobileRootWorkflowItem>().FirstOrDefault(v => v.Name == route.ItemName);
        return rootItem;
    }

    private async Task<Workflow> GetWorkflowAsync(Endpoint route, Project project, ILocateWorkflowStrategy strategy)
    {
        if (string.IsNullOrEmpty(route.WorkflowName))
        {
            return null;
        }

        // A workflow open in an editor is preferred over loading it, so unsaved edits are seen;
        // the strategy is only asked when no open editor holds a matching file.
        var workflow = project.Workspace.Editors.OfType<WorkflowEditor>()
            .FirstOrDefault(e => IsMatchingWorkflowFile(e.File, route.WorkflowName))?.Workflow;
        workflow ??= await strategy.LocateWorkflowAsync(route, project);
        return workflow;
    }

    private bool IsMatchingWorkflowFile(FileAsset file, string workflowName)
    {
        // Both the ".mwf" extension and the exact, case-sensitive name without extension must
        // match.
        bool isWorkflowFile = file.Id.EndsWith(".mwf", System.StringComparison.OrdinalIgnoreCase);
        bool hasMatchingName = file.NameWithoutExtension == workflowName;
        return isWorkflowFile && hasMatchingName;
    }
}
