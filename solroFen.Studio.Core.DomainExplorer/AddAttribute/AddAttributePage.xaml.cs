/*
 * Code-behind for the attribute-choosing page, keeping the list control's selection and each
 * item's IsSelected flag in step in both directions. At construction it copies flags already set
 * in the view model into the list. Afterwards, user selection changes are written back to the
 * items, and a double-click on an entry confirms the choice through the page view model.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace solroFen.Studio.Core.DomainExplorer.AddAttribute
{
    /// <summary>
    /// Interaktionslogik für AddAttributePage.xaml
    /// </summary>
    public partial class AddAttributePage
    {
        public AddAttributePage(AddAttributePageViewModel viewModel)
        {
            InitializeComponent();
            // Focus is requested before DataContext is set, so the search box gets keyboard focus
            // as soon as the page is built.
            SearchBox.Focus();
            DataContext = viewModel;

            // This query is lazy and is evaluated again by FirstOrDefault below; both passes see
            // the same flags because nothing in the loop changes IsSelected.
            IEnumerable<ExternalAttributeViewModel> selectedValues = viewModel.Items.Where(i => i.IsSelected == true);

            foreach (ExternalAttributeViewModel value in selectedValues)
            {
                ListView.SelectedItems.Add(value);
            }

            ListView.ScrollIntoView(selectedValues.FirstOrDefault());
        }

        private void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // RemovedItems and AddedItems both hold only the changes from this event, so items
            // whose selection did not change are not touched.
            IEnumerable<ExternalAttributeViewModel?> deSelected = e.RemovedItems.Cast<ExternalAttributeViewModel?>();
            IEnumerable<ExternalAttributeViewModel?> selected = e.AddedItems.Cast<ExternalAttributeViewModel?>();

            foreach (ExternalAttributeViewModel? deSelectedItem in deSelected)
            {
                // Setting IsSelected lets the page view model re-raise IsValid, which is what
                // enables or disables the wizard action.
                deSelectedItem.IsSelected = false;
            }

            foreach (ExternalAttributeViewModel? selectedItem in selected)
            {
                selectedItem.IsSelected = true;
            }
        }

        private void ListViewItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (DataContext is AddAttributePageViewModel pageViewModel)
            {
                pageViewModel.ConfirmCurrentSelection();
                // Marking the routed event handled stops the double-click from being processed
                // further once the wizard has moved on.
                e.Handled = true;
            }
        }
    }
}
