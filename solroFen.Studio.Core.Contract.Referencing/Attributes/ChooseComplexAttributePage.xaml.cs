/*
 * Wizard page where the user picks attributes from a tree that has a search box. The constructor
 * binds the page to its view model. Tree selection events are copied into the IsSelected flags of
 * the AttributeViewModel behind each TreeViewItem, and a double-click asks the view model to
 * confirm the current selection.
 */
using solroFen.Studio.Core.Contract.Controls;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace solroFen.Studio.Core.Contract.Referencing.Attributes
{
    public partial class ChooseComplexAttributePage : WizardPage
    {
        public ChooseComplexAttributePageViewModel ViewModel { get; }

        public ChooseComplexAttributePage(ChooseComplexAttributePageViewModel viewModel)
        {
            InitializeComponent();
            this.SearchBox.Focus();  // Set keyboard focus to the search box input.
            DataContext = viewModel;
            ViewModel = viewModel;
        }

        /// <summary>
        /// First every newly selected item's view model is flagged, then any item the view model
        /// lists as selected but absent from this event's selection is cleared.
        /// </summary>
        private void TreeView_SelectionChanged(object sender, Controls.SelectionChangedEventArgs e)
        {
            foreach (var selected in e.SelectedItems.Cast<TreeViewItem>())
            {
                if (selected.DataContext is AttributeViewModel attributeViewModel)
                {
                    attributeViewModel.IsSelected = true;
                }
            }

            foreach (var artifact in ViewModel.SelectedItems)
            {
                if (!TreeViewItemsContains(e.SelectedItems, artifact))
                {
                    artifact.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// Scans linearly and compares each item's DataContext by reference, so an empty collection
        /// yields false.
        /// </summary>
        private bool TreeViewItemsContains(System.Collections.IEnumerable collection, AttributeViewModel selected)
        {
            var isSame = false;
            foreach (var item in collection.Cast<TreeViewItem>())
            {
                if (item.DataContext == selected)
                {
                    isSame = true;
                    break;
                }
            }

            return isSame;
        }

        private void TreeViewItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (DataContext is ChooseComplexAttributePageViewModel viewModel)
            {
                viewModel.ConfirmCurrentSelection();
                // Marked handled so the double-click does not travel further up.
                e.Handled = true;
            }
        }
    }
}
