/*
 * Finds the project's workflow file for an endpoint's workflow name and loads it through the
 * repository. It returns null when the name is empty or when no file matches.
 */
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Entities;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace solroFen.Studio.Mobile.Routines;

internal class LoadWorkflowStrategy : ILocateWorkflowStrategy
{
    private readonly IMobileWorkflowRepository _repository;

    public LoadWorkflowStrategy(IMobileWorkflowRepository repository)
    {
        _repository = repository;
    }

    public async Task<Core.Entities.Workflow.Workflow?> LocateWorkflowAsync(Endpoint route, Project project)
    {
        if (string.IsNullOrEmpty(route.WorkflowName))
        {
            return null;
        }

        var file = project.AllItems.OfType<FileAsset>().FirstOrDefault(f => IsMatchingWorkflowFile(f, route.WorkflowName));
        if (file == null)
        {
            return null;
        }

        return await _repository.LoadWorkflowAsync(file);
    }

    private bool IsMatchingWorkflowFile(FileAsset file, string workflowName)
    {
        // The extension check ignores case but the name check does not. A file with
        // NameWithoutExtension "Main" and an Id ending in ".MWF" matches "Main" but not "main".
        var isWorkflowFile = file.Id.EndsWith(".mwf", StringComparison.OrdinalIgnoreCase);
        var matchesName = file.NameWithoutExtension == workflowName;
        return isWorkflowFile && matchesName;
    }
}
