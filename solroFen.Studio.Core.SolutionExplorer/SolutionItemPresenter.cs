/*
 * Finds the folder that new items should be added to, and reveals solution items in the explorer
 * panel. Both tasks start from the active docking panel, which is used only when it is a
 * SolutionExplorer whose data context is its view model. When no such panel is active, the add
 * target falls back to the first project of the active solution, and the reveal methods do
 * nothing.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Docking;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.SolutionExplorer
{
    public class SolutionItemPresenter : ISolutionItemPresenter
    {
        private readonly Workspace _workspace;
        private readonly IDockingManager _dockingManager;
        private readonly ISolutionItemFinder _solutionItemFinder;

        public SolutionItemPresenter(Workspace workspace, IDockingManager dockingManager, ISolutionItemFinder solutionItemFinder)
        {
            _workspace = workspace;
            _dockingManager = dockingManager;
            _solutionItemFinder = solutionItemFinder;
        }

        /// <summary>
        /// Returns null only when neither the explorer selection nor the active solution yields a
        /// folder.
        /// </summary>
        public FolderAsset FindAddTarget()
        {
            var explorer = GetActiveExplorer();

            FolderAsset target = null;
            if (explorer != null)
            {
                target = FindAddTargetInExplorer(explorer);
            }

            if (target == null)
            {
                target = FindGenericAddTarget();
            }

            return target;
        }

        private FolderAsset FindAddTargetInExplorer(SolutionExplorerViewModel explorer)
        {
            var selectedItems = explorer.SelectedItems.Select(i => i.SolutionItem);
            // The common ancestor of the selection decides the target. A folder is used directly,
            // a project maps to its root folder, and another asset maps to its parent when that
            // parent is a folder. Anything else yields null, so the generic fallback runs.
            var commonAncestor = _solutionItemFinder.FindCommonAncestor(selectedItems);

            if (commonAncestor is FolderAsset asFolderAsset)
            {
                return asFolderAsset;
            }

            if (commonAncestor is Project asProject)
            {
                return asProject.Root;
            }

            if (commonAncestor is Asset asAsset)
            {
                if (asAsset.Parent is FolderAsset asParent)
                {
                    return asParent;
                }
            }
            return null;
        }

        private FolderAsset FindGenericAddTarget()
        {
            if (_workspace.ActiveSolution == null)
            {
                return null;
            }

            if (!_workspace.ActiveSolution.Projects.Any())
            {
                return null;
            }

            // With several projects, the first one in the collection's order is chosen.
            return _workspace.ActiveSolution.Projects.First().Root;
        }

        private SolutionExplorerViewModel GetActiveExplorer()
        {
            if (_dockingManager != null)
            {
                if (_dockingManager.ActivePanel is SolutionExplorer explorer)
                {
                    if (explorer.DataContext is SolutionExplorerViewModel viewModel)
                    {
                        return viewModel;
                    }
                }
            }
            return null;
        }

        public void DisplaySolutionItem(SolutionItem item)
        {
            var explorer = GetActiveExplorer();
            if (explorer == null)
            {
                return;
            }

            var itemViewModel = explorer.AllItems.FirstOrDefault(i => i.SolutionItem == item);
            if (itemViewModel == null)
            {
                return;
            }

            // An item whose parent is not a solution item view model is left unselected, because
            // the method returns before selecting it.
            if (!(itemViewModel.Parent is SolutionItemViewModel parentViewModel))
            {
                return;
            }

            parentViewModel.IsExpanded = true;
            explorer.Selector.Select(itemViewModel);
        }

        public void PresentSolutionItems(IEnumerable<SolutionItem> items)
        {
            var explorer = GetActiveExplorer();
            if (explorer == null)
            {
                return;
            }

            // This query is lazy, so it runs again when SelectRange enumerates it. Items with no
            // view model in the explorer are skipped.
            var itemViewModels = explorer.AllItems.Where(i => items.Contains(i.SolutionItem));
            // Each distinct parent is expanded once before selecting, so the chosen items are
            // shown inside open folders.
            itemViewModels.Select(i => i.Parent)
                .Distinct()
                .OfType<SolutionItemViewModel>()
                .ToList()
                .ForEach(p =>
                {
                    p.IsExpanded = true;
                });

            explorer.Selector.SelectRange(itemViewModels);
        }

        public void EditSelectedAsset()
        {
            // The edit is handed to the shared BeginEdit command; this class does not choose the
            // asset itself.
            StudioCommands.BeginEdit.Execute(null, null);
        }
    }
}
