/*
 * Serves workflows from a shared EntityCache and falls back to LoadWorkflowStrategy on a miss. A
 * loaded workflow is added to the cache, so later lookups for the same name skip the repository.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Entities;
using System.Linq;
using System.Threading.Tasks;

namespace solroFen.Studio.Mobile.Routines;

internal class CacheWorkflowStrategy : ILocateWorkflowStrategy
{
    private readonly EntityCache _cache;
    private readonly LoadWorkflowStrategy _loadStrategy;

    public CacheWorkflowStrategy(LoadWorkflowStrategy loadStrategy, EntityCache cache)
    {
        _loadStrategy = loadStrategy;
        _cache = cache;
    }

    public async Task<Core.Entities.Workflow.Workflow?> LocateWorkflowAsync(Endpoint route, Project project)
    {
        // A cached workflow is matched by comparing its Name with the endpoint's WorkflowName.
        var workflow = _cache.Entities.OfType<Core.Entities.Workflow.Workflow>().FirstOrDefault(w => w.Name == route.WorkflowName);
        if (workflow == null)
        {
            workflow = await _loadStrategy.LocateWorkflowAsync(route, project);
            // A null load result is not cached, so a later call for that name tries loading again.
            if (workflow != null)
            {
                _cache.Entities.Add(workflow);
            }
        }

        return workflow;
    }
}
