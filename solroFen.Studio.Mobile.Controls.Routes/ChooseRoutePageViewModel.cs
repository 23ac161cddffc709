using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Wizard;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Controls.Routes;

/// <summary>
/// Tree of the workflows of a mobile project and the items a route can point to; IsValid drives
/// whether the wizard may proceed.
/// </summary>
public class ChooseRoutePageViewModel : HierarchyObject<NodeViewModel>, IValidatingWizardPage
{
    private readonly IMobileWorkflowRepository _workflowRepository;
    private readonly Predicate<WorkflowItem> _filter;
    private readonly Action _confirm;

    public ChooseRoutePageViewModel(MobileProject project, IMobileWorkflowRepository workflowRepository, Endpoint route, Predicate<WorkflowItem> filter, Action confirm)
    {
        _workflowRepository = workflowRepository;
        // Without a filter every item is accepted.
        _filter = filter ?? (_ => true);
        _confirm = confirm;

        // Building runs without being awaited by the wizard, so the constructor returns before the
        // tree is filled.
        Loading = BuildAsync(project, route);
    }

    /// <summary>
    /// Completes when the tree is built and the current route is selected.
    /// </summary>
    public Task Loading { get; }

    public IEnumerable<NodeViewModel> SelectedItems => AllItems.Where(i => i.IsSelected);

    /// <summary>
    /// Requires exactly the selected nodes to be valid, and at least one of them.
    /// </summary>
    public override bool IsValid => SelectedItems.Any() && SelectedItems.All(i => i.IsValid);

    internal void Invalidate()
    {
        RaisePropertyChanged(nameof(IsValid));
    }

    internal void ConfirmCurrentSelection()
    {
        _confirm?.Invoke();
    }

    /// <summary>
    /// The endpoint of the single selected node: null for the "no target" node (and for any other
    /// count of selected nodes), else the workflow and item of the selected item node.
    /// </summary>
    public Endpoint GetSelectedEndpoint()
    {
        if (SelectedItems.Count() != 1 || SelectedItems.First() is not ItemNodeViewModel item)
            return null;

        return new Endpoint
        {
            WorkflowName = (item.Parent as WorkflowNodeViewModel)?.Name,
            ItemName = item.Name,
            PointsToView = item.IsView
        };
    }

    private async Task BuildAsync(MobileProject project, Endpoint route)
    {
        // The "no target" node is added first so it is always the top entry.
        Items.Add(new EmptyNodeViewModel());

        if (project == null)
            return;

        await BuildFolderItemsAsync(project.Root, this, project);

        // Selection is restored only after all items are built, because the lookup searches
        // AllItems and would miss nodes that are not yet added.
        TryRestoreSelectionFromRoute(route);
    }

    private async Task BuildFolderItemsAsync(FolderAsset folder, HierarchyObject<NodeViewModel> parent, MobileProject project)
    {
        // A workflow open in an editor is taken from the editor, so unsaved edits are shown.
        var files = folder.Assets.OfType<FileAsset>()
            .Where(f => f.Id.EndsWith(MobileConstants.WorkflowFileExtension, StringComparison.OrdinalIgnoreCase));
        foreach (var file in files)
        {
            var workflow = project.Workspace.Editors.OfType<WorkflowEditor>().FirstOrDefault(e => e.File == file)?.Workflow
                ?? await _workflowRepository.LoadWorkflowAsync(file);
            if (workflow == null)
                continue;

            var viewModel = new WorkflowNodeViewModel(workflow, _filter);

            // A workflow whose items were all removed by the filter is not added.
            if (viewModel.Items.Any())
                parent.Add(viewModel);
        }

        foreach (var subFolder in folder.Assets.OfType<FolderAsset>())
        {
            var folderViewModel = new FolderNodeViewModel(subFolder);
            await BuildFolderItemsAsync(subFolder, folderViewModel, project);

            // Folders without any workflow to show are left out, so no empty branches appear.
            if (folderViewModel.Items.Any())
                parent.Add(folderViewModel);
        }
    }

    private void TryRestoreSelectionFromRoute(Endpoint endpoint)
    {
        NodeViewModel restoredItem;

        if (endpoint == null)
        {
            restoredItem = Items.OfType<EmptyNodeViewModel>().FirstOrDefault();
        }
        else
        {
            var workflow = AllItems.OfType<WorkflowNodeViewModel>().FirstOrDefault(i => i.Name == endpoint.WorkflowName);
            restoredItem = workflow?.Items.FirstOrDefault(i => i.Name == endpoint.ItemName);
        }

        if (restoredItem != null)
            restoredItem.IsSelected = true;
    }
}
