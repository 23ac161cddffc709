/*
 * Builds a folder's explorer node whose children mirror the folder's asset collection, then keeps
 * them in step as that collection changes. The constructor fills the children through BuildAssets,
 * and CreateAssetViewModel turns each subfolder into another FolderViewModel, which in turn builds
 * its own children, so a whole subtree comes from one call. Each change event goes to
 * UpdateAssets, which ProjectViewModel also uses for a project's root folder, so project and
 * folder nodes share one build and update path. The context menu gets the Add submenu of the
 * folder's project.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Menus;
using solroFen.Studio.Core.SolutionExplorer.Resources;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace solroFen.Studio.Core.SolutionExplorer
{
    /// <summary>
    /// Explorer node of a folder; its children follow the folder's assets.
    /// </summary>
    public class FolderViewModel : AssetViewModel
    {
        /// <summary>
        /// Kept so that nodes created later for added assets, and the Add menu, get the same
        /// repository as the first build.
        /// </summary>
        private readonly IEditorManagerRepository _editorManagerRepository;

        public FolderViewModel(FolderAsset folder, IEditorManagerRepository editorManagerRepository) : base(folder)
        {
            Folder = folder;
            _editorManagerRepository = editorManagerRepository;
            Icon = folder.Icon;

            // Children are built before the handler is attached; a subfolder's node builds its own
            // children in its constructor, so this one call fills the whole subtree.
            BuildAssets(this, folder.Assets, _editorManagerRepository);
            // Weak subscription, so the folder does not keep this node alive.
            CollectionChangedEventManager.AddHandler(folder.Assets, Assets_CollectionChanged);
        }

        public FolderAsset Folder { get; }

        public override string TypeName => Translations.Folder;

        private void Assets_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            // Passes the folder's current collection, not the event's lists alone, because a reset
            // is rebuilt from the full collection.
            UpdateAssets(this, Folder.Assets, e, _editorManagerRepository);
        }

        protected override List<MenuDefinition> BuildContextMenuInternal()
        {
            List<MenuDefinition> items = base.BuildContextMenuInternal();
            // The Add menu is built for the folder's project, so its editor entries are filtered
            // by that project's type.
            items.AddRange(ProjectViewModel.BuildAddMenu(Folder.Project, _editorManagerRepository));
            return items;
        }

        /// <summary>
        /// Adds one node for every asset; the parent's comparer puts them in order.
        /// </summary>
        internal static void BuildAssets(HierarchyObject<SolutionItemViewModel> parent, ObservableCollection<Asset> assets, IEditorManagerRepository editorManagerRepository)
        {
            foreach (Asset asset in assets)
            {
                parent.Add(CreateAssetViewModel(asset, editorManagerRepository));
            }
        }

        /// <summary>
        /// Removes the nodes of removed assets and adds nodes for added ones; a reset rebuilds all.
        /// </summary>
        internal static void UpdateAssets(HierarchyObject<SolutionItemViewModel> parent, ObservableCollection<Asset> assets, NotifyCollectionChangedEventArgs e, IEditorManagerRepository editorManagerRepository)
        {
            // A reset gives no lists of old and new items to compare, so every child node is
            // dropped and the collection is built again.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                parent.Items.Clear();
                BuildAssets(parent, assets, editorManagerRepository);
                return;
            }

            // OldItems is null for an add, which gives an empty loop. A move or replace lists the
            // asset as both old and new: its node is removed here first and then rebuilt by the
            // loop below.
            foreach (Asset asset in e.OldItems?.OfType<Asset>() ?? [])
            {
                // An asset with no matching node is skipped rather than treated as an error.
                SolutionItemViewModel? item = parent.Items.FirstOrDefault(i => i.SolutionItem == asset);
                if (item != null)
                {
                    parent.Remove(item);
                }
            }

            foreach (Asset asset in e.NewItems?.OfType<Asset>() ?? [])
            {
                // An asset that already has a node is skipped, so an add reported twice leaves a
                // single node.
                if (parent.Items.All(i => i.SolutionItem != asset))
                {
                    parent.Add(CreateAssetViewModel(asset, editorManagerRepository));
                }
            }
        }

        private static SolutionItemViewModel CreateAssetViewModel(Asset asset, IEditorManagerRepository editorManagerRepository)
        {
            // Any asset that is not a FolderAsset must be a FileAsset; another Asset type makes
            // the cast below throw InvalidCastException.
            if (asset is FolderAsset folder)
            {
                return new FolderViewModel(folder, editorManagerRepository);
            }

            return new FileViewModel((FileAsset)asset, editorManagerRepository);
        }
    }
}
