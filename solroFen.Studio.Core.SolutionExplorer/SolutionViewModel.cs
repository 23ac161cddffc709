/*
 * Presents a solution as the root node of the solution explorer tree, with one child view model
 * per project. The constructor fills the children from Solution.Projects and then watches that
 * collection, so later adds, removes and resets keep Items in step and refresh the title. The
 * title combines the solution name with a singular or plural project count. Each project view
 * model comes from the project's registered presenter when it supplies one, otherwise from the
 * kernel. The node cannot be deleted, is read-only, and adds its own context menu entries after
 * the base ones.
 */
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Menus;
using solroFen.Studio.Core.SolutionExplorer.Resources;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;

namespace solroFen.Studio.Core.SolutionExplorer
{
    public class SolutionViewModel : SolutionItemViewModel
    {
        private readonly IProjectRegistryInternal _projectRegistry;
        private readonly IApplicationKernel _kernel;

        public SolutionViewModel(
            Solution solution,
            IProjectRegistryInternal projectRegistry,
            IApplicationKernel kernel)
            : base(solution)
        {
            _projectRegistry = projectRegistry;
            _kernel = kernel;

            // Solution must be set before BuildProjects and SetName, since both read it; SetName
            // does nothing while it is still null.
            Solution = solution;
            Icon = "SolutionIcon";
            BuildProjects();
            SetName();

            // The handler is attached only after the first build, through the weak event manager,
            // so the solution's collection does not keep this view model alive.
            CollectionChangedEventManager.AddHandler(solution.Projects, Projects_CollectionChanged);
        }

        public override string TypeName => Translations.Solution;

        public Solution Solution { get; }

        public override bool CanBeDeleted => false;

        public override bool IsReadonly => true;

        public override void BeginEdit()
        {
            // Editing starts from the bare Solution.Name, not from Name, which also carries the
            // project count.
            EditingName = Solution.Name;
            _cachedName = EditingName;
            IsEditing = true;
        }

        protected override void SetName()
        {
            if (Solution == null) return;

            // With one project the singular text is used; with 3 projects ProjectCountPlural is
            // formatted with 3, and that text goes into SolutionTitle after the solution name.
            var projectCountString = Solution.Projects.Count == 1 ? Translations.ProjectCountSingular : string.Format(Translations.ProjectCountPlural, Solution.Projects.Count);
            Name = string.Format(CultureInfo.CurrentCulture, Translations.SolutionTitle, Solution.Name, projectCountString);
        }

        private void BuildProjects()
        {
            foreach (var project in Solution.Projects)
            {
                BuildProject(project);
            }
        }

        private void BuildProject(Project project)
        {
            // With no presenter for the project id, presenter is null and the null-conditional
            // calls fall through to the kernel path. A presenter result is kept only if it is a
            // ProjectViewModel.
            var presenter = _projectRegistry.GetProjectPresenterForProject(project.Id);
            var projectViewModel = presenter?.GetProjectViewModelForProject(project) as ProjectViewModel;
            if (projectViewModel == null)
            {
                projectViewModel = _kernel.Resolve<ProjectViewModel>(project);
                // The icon falls back to "ProjectIcon" when there is no presenter or its icon is
                // null.
                projectViewModel.Icon = presenter?.Icon ?? "ProjectIcon";
            }

            Items.Add(projectViewModel);
        }

        private void Projects_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Same formatting as SetName, so the count in the title follows every change to the
            // collection.
            var projectCountString = Solution.Projects.Count == 1 ? Translations.ProjectCountSingular : string.Format(Translations.ProjectCountPlural, Solution.Projects.Count);
            Name = string.Format(CultureInfo.CurrentCulture, Translations.SolutionTitle, Solution.Name, projectCountString);

            // A reset carries no item lists, so every child is rebuilt from the current
            // collection.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                Items.Clear();
                BuildProjects();
                return;
            }

            // Remove old items
            if (e.OldItems != null)
            {
                foreach (var project in e.OldItems)
                {
                    // Matching compares the view model's SolutionItem with the removed entry;
                    // entries with no node are skipped.
                    var item = Items.FirstOrDefault(i => i.SolutionItem == project);
                    if (item != null)
                    {
                        Items.Remove(item);
                    }
                }
            }

            // Add new items
            if (e.NewItems != null)
            {
                foreach (var project in e.NewItems)
                {
                    if (project is Project projectEntity)
                    {
                        // If no existing viewmodel exists create one
                        if (Items.All(i => i.SolutionItem != projectEntity))
                        {
                            BuildProject(projectEntity);
                        }
                    }
                }
            }
        }

        protected override void OnSearchEnded()
        {
            base.OnSearchEnded();

            // Only the direct parent of each selected item is expanded, and only if it is a
            // SolutionItemViewModel, so selections found by the search become visible.
            AllItems.Where(i => i.IsSelected).ToList()
                .ForEach(item => 
                {
                    if (item.Parent is SolutionItemViewModel viewmodel &&
                        !viewmodel.IsExpanded)
                    {
                        viewmodel.IsExpanded = true;
                    }
                });
        }

        protected override List<MenuDefinition> BuildContextMenuInternal()
        {
            var menu = base.BuildContextMenuInternal();

            // The two Add entries name "SolutionExplorer.Add" as their parent, the id of the first
            // entry. That entry's predicate is true only when the context's SolutionExplorer
            // collection holds exactly one item.
            menu.AddRange(
            [
                new MenuDefinition("SolutionExplorer.Add", Translations.MenuAdd, null, null, null, "1_Add", 0, ctx => ctx.SolutionExplorer.Count == 1, null),

                new MenuDefinition("SolutionExplorer.Add.NewProject", Translations.MenuNewProjectContinue, "SolutionExplorer.Add", "Pit.Studio.SolutionExplorer.AddNewProject", "NewProjectIcon", "0_Solution", 0, null, null),

                new MenuDefinition("SolutionExplorer.Add.ExistingProject", Translations.MenuExistingProjectContinue, "SolutionExplorer.Add", "Pit.Studio.SolutionExplorer.AddExistingProject", "ProjectIcon", "0_Solution", 10, null, null),

                new MenuDefinition("SolutionExplorer.Edit", Translations.MenuEdit, null, "Pit.Studio.BeginEdit", "EditIcon", "7_CopyPaste", 400, null, null),

                new MenuDefinition("SolutionExplorer.ExportSolution", Translations.ExportSolutionAccessText, null, "Pit.Studio.ExportAll", "ExportIcon", "8_Export", 0, null, null),

                new MenuDefinition("SolutionExplorer.OpenFolderInFileSystem", Translations.MenuOpenFolderInFileExplorer, null, "Pit.Studio.SolutionExplorer.OpenInFileSystem", "OpenIcon", "8_FileSystem", 0, null, null),

                new MenuDefinition("SolutionExplorer.ShowSettings", Translations.OptionsAccessText, null, "Pit.Studio.ShowSettings", "SettingsIcon", "9_Properties", 0, null, null),
            ]);

            return menu;
        }
    }
}
