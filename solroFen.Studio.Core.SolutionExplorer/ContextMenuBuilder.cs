/*
 * Builds the solution explorer's context menu from the current selection. Each selected item view
 * model supplies its own menu definitions, and these are grouped by definition. Only the
 * definitions offered by every selected item are registered with the MenuManager. Each Build call
 * clears the menu first, so the result reflects the selection at the moment it runs.
 */
using System.Collections.Generic;
using System.Linq;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Menus;

namespace solroFen.Studio.Core.SolutionExplorer
{
    public class ContextMenuBuilder
    {
        private readonly SolutionExplorerViewModel _solutionExplorer;

        public ContextMenuBuilder(SolutionExplorerViewModel solutionExplorer, ICommandManager commandManager, StudioContext context)
        {
            _solutionExplorer = solutionExplorer;
            // The MenuManager is created once here and reused; Build only clears and refills it.
            ContextMenu = new MenuManager(commandManager, context);
        }

        public MenuManager ContextMenu { get; }

        public void Build()
        {
            ContextMenu.Clear();

            // Gather all context menu items from the selected items, counting duplicates on the way.
            var contextMenuItems = new Dictionary<MenuDefinition, List<SolutionItemViewModel>>();
            int selectedCount = 0;
            foreach (SolutionItemViewModel selectedItem in _solutionExplorer.SelectedItems)
            {
                selectedCount++;
                List<MenuDefinition> items = selectedItem.BuildContextMenuItems();
                foreach (MenuDefinition item in items)
                {
                    // Grouping relies on how MenuDefinition compares as a dictionary key.
                    // Definitions that compare equal, coming from different items, share one list
                    // of the items that offered them.
                    if (!contextMenuItems.ContainsKey(item))
                    {
                        contextMenuItems[item] = new List<SolutionItemViewModel>();
                    }
                    contextMenuItems[item].Add(selectedItem);
                }
            }

            // If nothing is selected, or no selected item offers entries, the menu stays empty
            // after the Clear above.
            if (contextMenuItems.Count == 0)
            {
                return;
            }

            // With multiple selected items, we only want to display the items that are common to all.
            int maxCount = selectedCount;
            // Example: with three items selected, a definition offered by all three has a list of
            // 3 and is registered. One offered by only two of them has a list of 2 and is dropped.
            foreach (MenuDefinition itemDefinition in contextMenuItems.Where(l => l.Value.Count == maxCount).Select(e => e.Key))
            {
                ContextMenu.RegisterMenu(itemDefinition);
            }
        }

    }
}
