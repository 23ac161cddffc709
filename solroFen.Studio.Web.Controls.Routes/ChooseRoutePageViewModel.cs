/*
 * Builds the tree of route targets that a wizard page offers for selection: an empty choice, then
 * workflows, cockpit files and landing pages from a web project, with folder nodes for subfolders.
 * The constructor starts the build without awaiting it, so nodes appear after the constructor
 * returns. Once the build finishes, the node matching the given endpoint is selected. The page is
 * valid only while at least one node is selected and every selected node is valid. Workflows that
 * are already open in an editor are taken from that editor, and the rest are loaded through the
 * repository.
 */
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Wizard;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Endpoint = solroFen.Studio.Web.Entities.Endpoint;
using Workflow = solroFen.Studio.Core.Entities.Workflow.Workflow;
using WorkflowEditor = solroFen.Studio.Core.Entities.Workflow.WorkflowEditor;

namespace solroFen.Studio.Web.Controls.Routes
{
    public class ChooseRoutePageViewModel : Core.Contract.HierarchyObject<NodeViewModel>, IValidatingWizardPage
    {
        private readonly IWebWorkflowRepository _workflowRepository;
        private readonly System.Predicate<Entity> _filter;
        private readonly WizardViewModel _wizard;

        public ChooseRoutePageViewModel(Core.Entities.SolutionItems.Project project, WizardViewModel wizard, IWebWorkflowRepository workflowRepository, Endpoint route, System.Predicate<Entity> filter)
        {
            _workflowRepository = workflowRepository;
            _wizard = wizard;
            _filter = filter;

            // For any other kind of project the tree stays empty, without even the empty node, so
            // IsValid stays false.
            if (project is not WebProject webProject)
                return;

            // Not awaited, so callers must not expect the items to exist when the constructor
            // returns.
            BuildAsync(webProject, route).FireAndForget();
        }

        public IEnumerable<NodeViewModel> SelectedItems => AllItems.Where(i => i.IsSelected);

        /// <summary>
        /// The Any check is needed because All is true on an empty sequence, so without it an empty
        /// selection would count as valid.
        /// </summary>
        public override bool IsValid => SelectedItems.Any() && SelectedItems.All(i => i.IsValid);

        internal void Invalidate()
        {
            RaisePropertyChanged(nameof(IsValid));
        }

        internal void ConfirmCurrentSelection()
        {
            _wizard.GoNext();
        }

        private async Task BuildAsync(WebProject project, Endpoint route)
        {
            // The empty node is added synchronously before the first await, so it is always the
            // first top-level item. It is the node selected when no endpoint is given.
            Items.Add(new EmptyNodeViewModel());

            await BuildItems(project);
            // Restoring has to wait until the whole tree is built, because it searches AllItems by
            // name.
            TryRestoreSelectionFromRoute(route);
        }

        private async Task BuildItems(WebProject project)
        {
            await BuildRootItems(project.Root, project);

            // Only folders directly under the root are taken here. Deeper folders are reached
            // through BuildFolder's recursion.
            var rootFolders = project.AllItems.OfType<FolderAsset>().Where(f => f.Parent == project.Root);

            foreach (var folder in rootFolders)
                await BuildFolder(folder, this, project);
        }

        private async Task BuildRootItems(FolderAsset root, WebProject project)
        {
            await BuildWorkflowsAsync(root.Assets, this, project);
            BuildCockpits(root.Assets, this);
            BuildLandingPages(project, this);
        }

        private async Task BuildFolder(FolderAsset folder, Core.Contract.HierarchyObject<NodeViewModel> parent, WebProject project)
        {
            // A folder with no assets at all is skipped without building a node.
            if (!folder.Assets.Any())
                return;

            var folderViewModel = new FolderNodeViewModel(folder);

            await BuildWorkflowsAsync(folder.Assets, folderViewModel, project);
            BuildCockpits(folder.Assets, folderViewModel);

            var subFolders = folder.Assets.OfType<FolderAsset>();

            foreach (var subFolder in subFolders)
                await BuildFolder(subFolder, folderViewModel, project);

            // The folder is attached only after its children are built, and only if something
            // survived filtering. A folder whose files were all filtered out therefore never
            // appears.
            if (folderViewModel.Items.Any())
                parent.Add(folderViewModel);
        }

        private async Task BuildWorkflowsAsync(IEnumerable<Asset> assets, Core.Contract.HierarchyObject<NodeViewModel> parent, WebProject project)
        {
            // This yield makes the remaining work run as a continuation, after the synchronous
            // part of BuildAsync has returned.
            await Task.Yield();

            var openEditors = project.Solution.Workspace.Editors.OfType<WorkflowEditor>().Where(e => assets.Contains(e.File)); // all open workflow editors
            var openWorkflows = openEditors.Where(e => e.File.Project.Id == project.Id) // all open workflow editors of the right project
                                               .Select(e => e.Workflow); // all open workflows

            // Files ending in .swf, matched without regard to case, that have no open editor are
            // loaded concurrently. WhenAll keeps the results in input order.
            var workflows = await Task.WhenAll(
                assets.OfType<FileAsset>() // all items
                    .Where(i => i.Name.EndsWith(".swf", System.StringComparison.OrdinalIgnoreCase)) // swf files
                    .Where(f => openEditors.All(e => e.File != f)) // not already opened files
                    .Select(f => _workflowRepository.LoadWorkflowAsync(f))); // all .swf files in this folder

            // Open workflows come first, then loaded ones. OfType drops any null load results. A
            // workflow node is added only if the filter left it at least one child.
            foreach (var workflow in openWorkflows.Concat(workflows).OfType<Workflow>())
            {
                var viewModel = new WorkflowNodeViewModel(workflow, _filter);

                if (viewModel.Items.Any())
                    parent.Add(viewModel);
            }
        }

        private void BuildCockpits(IEnumerable<Asset> assets, Core.Contract.HierarchyObject<NodeViewModel> parent)
        {
            foreach (var file in assets.OfType<FileAsset>()
                .Where(i => i.Name.EndsWith(".scp", System.StringComparison.OrdinalIgnoreCase)))
            {
                // The filter is applied to the cockpit file itself. With the wizard's default
                // filter, every file passes.
                var valid = _filter(file);

                if (valid)
                {
                    var cockpit = new CockpitNodeViewModel(file);
                    parent.Add(cockpit);
                }
            }
        }

        private void BuildLandingPages(WebProject project, Core.Contract.HierarchyObject<NodeViewModel> parent)
        {
            // Landing pages come from the project rather than from a folder, so they appear only
            // at the top level.
            foreach (var landingPage in project.LandingPages)
            {
                var valid = _filter(landingPage);

                if (valid)
                {
                    var cockpit = new LandingPageNodeViewModel(landingPage);
                    parent.Add(cockpit);
                }
            }
        }

        /// <summary>
        /// Lookup order is cockpit name, then landing page name, then workflow, view and tab, and
        /// the first node with a matching name wins. For example, an endpoint with WorkflowName
        /// "A", ViewName "V" and no TabName selects view V under the first workflow named A. A null
        /// endpoint selects the empty node, and if nothing matches, nothing is selected.
        /// </summary>
        private void TryRestoreSelectionFromRoute(Endpoint endpoint)
        {
            NodeViewModel restoredItem = null;

            // RestoreLastSelection
            if (endpoint == null)
            {
                restoredItem = Items.OfType<EmptyNodeViewModel>().FirstOrDefault();
            }
            else
            {
                var cockpit = AllItems.OfType<CockpitNodeViewModel>().FirstOrDefault(i => i.Name == endpoint.CockpitName);

                if (cockpit != null)
                    restoredItem = cockpit;
                else
                {
                    var landingPage = AllItems.OfType<LandingPageNodeViewModel>().FirstOrDefault(i => i.Name == endpoint.LandingPageName);

                    if (landingPage != null)
                        restoredItem = landingPage;
                    else
                    {
                        var workflow = AllItems.OfType<WorkflowNodeViewModel>().FirstOrDefault(i => i.Name == endpoint.WorkflowName);

                        if (workflow != null)
                        {
                            // If the first child with this name is not a view, the cast yields
                            // null and no selection is made.
                            var view = workflow.Items.FirstOrDefault(i => i.Name == endpoint.ViewName) as ViewNodeViewModel;

                            if (view != null)
                            {
                                if (endpoint.TabName == null)
                                    restoredItem = view;
                                else
                                    restoredItem = view.Items.FirstOrDefault(i => i.Name == endpoint.TabName) as TabNodeViewModel;
                            }
                        }
                    }
                }
            }

            if (restoredItem != null)
                restoredItem.IsSelected = true;
        }
    }
}
