/*
 * Bridges the generic inspector to the solution explorer. Renaming a solution item, whether delete
 * is allowed, the delete action and the menu label all come from the explorer view model and its
 * current selection, not from the inspected elements passed in.
 */
using System.Collections.Generic;
using System.Linq;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.SolutionExplorer.Resources;

namespace solroFen.Studio.Core.SolutionExplorer
{
    internal class SolutionInspector : Inspector
    {
        private readonly SolutionExplorerViewModel _explorer;

        public SolutionInspector(SolutionExplorerViewModel explorer)
        {
            _explorer = explorer;
        }

        public override bool CanRename => true;

        public override void Rename(IInspectable element, string newName)
        {
            if (element is SolutionItemViewModel solutionItemViewModel)
            {
                _explorer.Rename(solutionItemViewModel, newName);
                return;
            }

            base.Rename(element, newName);
        }

        /// <summary>
        /// Shows the delete label only when every selected item wraps an Asset. An empty selection
        /// also gives it, because All returns true when there are no items.
        /// </summary>
        public override string DeleteText => _explorer.SelectedItems.All(i => i.SolutionItem is Asset) ? Translations.MenuDelete : Translations.MenuRemove;
        /// <summary>
        /// DeleteText is computed on each read, so bound views see a new label only after this
        /// raises the change notification.
        /// </summary>
        internal void UpdateDeleteText()
        {
            RaisePropertyChanged(nameof(DeleteText));
        }

        protected override bool CanDelete(IEnumerable<IInspectable> inspectables)
        {
            return _explorer.CanDelete;
        }

        protected override void Delete(IEnumerable<IInspectable> inspectables)
        {
            _explorer.Delete();
        }
    }
}
