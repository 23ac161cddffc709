/*
 * Rewrites route endpoints across a project when a workflow item is renamed. The constructor
 * subscribes WorkflowItemRenamed to the broker. The handler builds a callback that maps old
 * endpoints to new ones and passes it to UpdateEndpointsAsync. That method applies the callback
 * first to the project's start route, then to every Route in the project's workflows. Workflows
 * open in editors are changed in memory and flagged as modified, while workflows that are not open
 * are loaded from disk, rewritten and saved directly.
 */
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Entities;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace solroFen.Studio.Mobile.Routines;

public class EndpointUpdater
{
    private readonly Workspace _workspace;
    private readonly IMobileWorkflowRepository _workflowRepository;

    public EndpointUpdater(Workspace workspace, IMobileWorkflowRepository workflowRepository, IMessageBroker broker)
    {
        _workspace = workspace;
        _workflowRepository = workflowRepository;
        broker.Subscribe<WorkflowItemRenamedMessage>(WorkflowItemRenamed);
    }

    private async void WorkflowItemRenamed(WorkflowItemRenamedMessage message)
    {
        // Only renames of a MobileWorkflowItem are handled; renames of other items leave endpoints
        // untouched.
        if (message.Item is MobileWorkflowItem)
        {
            await UpdateEndpointsAsync(message.Item.Project, endpoint =>
            {
                // For example, renaming item "Start" in workflow "Main" to "Home" turns the
                // endpoint Main/Start into Main/Home. Endpoints that point into other workflows
                // come back unchanged.
                if (endpoint.WorkflowName == message.Item.Workflow.Name && endpoint.ItemName == message.OldName)
                {
                    // The rewritten endpoint carries PointsToView over from the old one.
                    return new Endpoint { WorkflowName = endpoint.WorkflowName, ItemName = message.Item.Name, PointsToView = endpoint.PointsToView };
                }

                return endpoint;
            });
        }
    }

    public async Task UpdateEndpointsAsync(Project project, Func<Endpoint, Endpoint> updateEndpoint)
    {
        await UpdateProjectRoutesAsync(project, updateEndpoint);
        await UpdateWorkflowRoutesAsync(project, updateEndpoint);
    }

    private async Task UpdateProjectRoutesAsync(Project project, Func<Endpoint, Endpoint> editEndpoint)
    {
        await Task.Yield();

        if (project is MobileProject mobileProject && mobileProject.StartRoute != null)
        {
            var updatedEndpoint = editEndpoint(mobileProject.StartRoute);
            // The callback returns the same endpoint to mean no change, so the observer is
            // notified only when a different endpoint comes back.
            if (mobileProject.StartRoute != updatedEndpoint)
            {
                mobileProject.StartRoute = updatedEndpoint;
                mobileProject.ChangeObserver?.ChangesOccurred(mobileProject);
            }
        }
    }

    private async Task UpdateWorkflowRoutesAsync(Project project, Func<Endpoint, Endpoint> updateEndpoint)
    {
        // Open editors are not saved here; setting IsModified leaves the saving to the editor.
        foreach (var editor in _workspace.Editors.OfType<WorkflowEditor>().Where(e => e.File.Project == project))
        {
            var update = false;

            var routes = editor.Workflow?.AllItems.OfType<Route>() ?? Enumerable.Empty<Route>();
            foreach (var route in routes)
            {
                if (route.Endpoint != null)
                {
                    var updated = updateEndpoint(route.Endpoint);
                    if (route.Endpoint != updated)
                    {
                        route.Endpoint = updated;
                        update = true;
                    }
                }
            }

            if (update)
            {
                editor.IsModified = true;
            }
        }

        // Files whose Name ends in ".mwf" (a case-sensitive check) are loaded, unless they are
        // open in any editor, because those were already updated in memory above.
        var files = project.AllItems.OfType<FileAsset>()
            .Where(e => e.Name.EndsWith(".mwf"))
            .Except(_workspace.Editors.Select(e => e.File));
        foreach (var file in files)
        {
            var workflow = await _workflowRepository.LoadWorkflowAsync(file);
            if (workflow != null)
            {
                foreach (var route in workflow.AllItems.OfType<Route>())
                {
                    if (route.Endpoint != null)
                    {
                        route.Endpoint = updateEndpoint(route.Endpoint);
                    }
                }
                // Each loaded workflow is saved, whether or not any of its endpoints changed.
                _workflowRepository.SaveWorkflow(workflow, file);
            }
        }
    }
}
