/*
 * Tracks the expanded or collapsed state of the solution explorer's tree nodes. A command
 * collapses every item, and the current state can be saved to and restored from the per-solution
 * user options kept by the repository. Tree items and stored entries are matched by Id. Restoring
 * only ever expands items, and saving updates stored entries in place, adding new ones only for
 * expanded items that have no entry yet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Internal.Repositories;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.SolutionExplorer
{
    public class ExpansionManager : ObservableObject
    {
        private readonly IUserOptionsRepository _userOptionsRepository;
        private readonly SolutionExplorerViewModel _solutionExplorer;

        public ICommand CollapseAllCommand { get; }

        public ExpansionManager(IUserOptionsRepository userOptionsRepository, SolutionExplorerViewModel solutionExplorer)
        {
            _userOptionsRepository = userOptionsRepository;
            _solutionExplorer = solutionExplorer;
            // CanCollapse lets the command disable itself when no solution is loaded or the
            // solution's Items collection is empty.
            CollapseAllCommand = new Command(CollapseAll, CanCollapse);
        }

        private bool CanCollapse()
        {
            SolutionViewModel solution = _solutionExplorer.Solution;
            return solution != null && solution.Items.Any();
        }

        private void CollapseAll()
        {
            SolutionViewModel solution = _solutionExplorer.Solution;
            if (solution == null)
            {
                return;
            }

            solution.AllItems.ToList().ForEach(item => { item.IsExpanded = false; });
        }

        internal void RestoreExpandedState()
        {
            if (_solutionExplorer.Solution == null)
            {
                return;
            }

            UserOptions userOptions = _userOptionsRepository.LoadUserOptions(_solutionExplorer.Solution.Solution);

            foreach (SolutionItemViewModel solutionItem in _solutionExplorer.Solution.AllItems)
            {
                // Items with no stored entry, or stored as collapsed, keep their current state.
                // Each lookup is a linear search, so the cost grows with the number of items times
                // the number of stored entries.
                SolutionItemMetaData model = userOptions.SolutionItems.FirstOrDefault(i => i.Id == solutionItem.Id);
                if (model != null && model.IsExpanded)
                {
                    solutionItem.IsExpanded = true;
                }
            }
        }

        internal void SaveExpandedAssets()
        {
            if (_solutionExplorer.Solution == null)
            {
                return;
            }

            UserOptions userOptions = _userOptionsRepository.LoadUserOptions(_solutionExplorer.Solution.Solution);

            // Remember the state of all asset containers in the tree
            IEnumerable<string> expandedIds = _solutionExplorer.Solution.AllItems.Where(i => i.IsExpanded).Select(i => i.Id);

            // First remove all that are not expanded
            userOptions.SolutionItems.Where(i => !expandedIds.Contains(i.Id)).ToList().ForEach(m => { m.IsExpanded = false; });

            // Then add all that are not yet in the collection
            foreach (string expandedId in expandedIds)
            {
                SolutionItemMetaData model = userOptions.SolutionItems.FirstOrDefault(i => i.Id == expandedId);
                if (model != null)
                {
                    model.IsExpanded = true;
                }
                else
                {
                    // Example: if A and B are expanded and the options hold A (collapsed) and C,
                    // then C is marked collapsed above, A is set to expanded, and B is added.
                    userOptions.SolutionItems.Add(new SolutionItemMetaData { Id = expandedId, IsExpanded = true });
                }
            }

            // Written back under the same solution model that the options were loaded for.
            _userOptionsRepository.SaveUserOptions(_solutionExplorer.Solution.Solution, userOptions);
        }
    }
}
