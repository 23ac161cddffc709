using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Menus;
using solroFen.Studio.Core.SolutionExplorer.Resources;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace solroFen.Studio.Core.SolutionExplorer
{
    /// <summary>
    /// Explorer node of a project: its children are the folders and files of the project's root
    /// folder, kept in step with it and sorted by <see cref="SolutionItemComparer"/>.
    /// </summary>
    public class ProjectViewModel : SolutionItemViewModel
    {
        private readonly IEditorManagerRepository _editorManagerRepository;

        public ProjectViewModel(Project project, IEditorManagerRepository editorManagerRepository) : base(project)
        {
            Project = project;
            _editorManagerRepository = editorManagerRepository;
            Icon = project.Icon;
            Comparer = new SolutionItemComparer();

            FolderViewModel.BuildAssets(this, project.Root.Assets, _editorManagerRepository);
            // Weak subscription, so the project's root folder does not keep this node alive.
            CollectionChangedEventManager.AddHandler(project.Root.Assets, Assets_CollectionChanged);
        }

        public Project Project { get; }

        public override string TypeName => Translations.Project;

        private void Assets_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            FolderViewModel.UpdateAssets(this, Project.Root.Assets, e, _editorManagerRepository);
        }

        protected override List<MenuDefinition> BuildContextMenuInternal()
        {
            List<MenuDefinition> items = base.BuildContextMenuInternal();

            items.AddRange(BuildAddMenu(Project, _editorManagerRepository));
            items.AddRange(new[]
            {
                new MenuDefinition("SolutionExplorer.ExportProject", Translations.MenuExportProject, null, "Pit.Studio.ExportCurrentProject", "ExportIcon", "8_Export"),
                new MenuDefinition("SolutionExplorer.Delete", Translations.MenuRemove, null, "Pit.Studio.Delete", "DeleteIcon", "7_CopyPaste", 300),
                new MenuDefinition("SolutionExplorer.Edit", Translations.MenuEdit, null, "Pit.Studio.BeginEdit", "EditIcon", "7_CopyPaste", 400),
                new MenuDefinition("SolutionExplorer.ShowProperties", Translations.MenuProperties, null, "Pit.Studio.ShowProperties", "PropertiesIcon", "9_Properties")
            });

            return items;
        }

        /// <summary>
        /// The Add submenu of projects and folders: a new folder, an existing item, and one entry
        /// for every editor that creates files in projects of this type. It shows only for a single
        /// selected item, as the commands add to the selected folder.
        /// </summary>
        internal static IEnumerable<MenuDefinition> BuildAddMenu(Project project, IEditorManagerRepository editorManagerRepository)
        {
            yield return new MenuDefinition("SolutionExplorer.Add", Translations.MenuAdd, null, null, null, "1_Add", 0, ctx => ctx.SolutionExplorer.Count == 1, null);
            yield return new MenuDefinition("SolutionExplorer.Add.NewFolder", Translations.MenuNewFolder, "SolutionExplorer.Add", "Pit.Studio.SolutionExplorer.AddNewFolder", "NewFolderIcon", "1_Folder", 0);
            yield return new MenuDefinition("SolutionExplorer.Add.ExistingItem", Translations.MenuExistingItemContinue, "SolutionExplorer.Add", "Pit.Studio.SolutionExplorer.AddExistingItem", "AddExistingIcon", "1_Folder", 10);

            foreach (var manager in editorManagerRepository.GetAllEditorManagers()
                .Where(m => m.DocumentCreationMenuEntry != null && (m.ProjectType == null || m.ProjectType.IsInstanceOfType(project))))
            {
                yield return new MenuDefinition("SolutionExplorer.Add." + manager.Id, manager.DocumentCreationMenuEntry!.Title, "SolutionExplorer.Add", manager.DocumentCreationMenuEntry.CommandId, manager.Icon, "0_Documents");
            }
        }
    }
}
