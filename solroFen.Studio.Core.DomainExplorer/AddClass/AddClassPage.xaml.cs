/*
 * Code-behind for the class-choosing page, mirroring the attribute page: on construction it pushes
 * items already flagged IsSelected into the list's selection and scrolls to the first of them.
 * Selection changes made by the user are written back to the items' IsSelected flags, and a
 * double-click on an entry confirms through the page view model.
 */
using solroFen.Studio.Core.DomainExplorer.AddAttribute;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace solroFen.Studio.Core.DomainExplorer.AddClass
{
    /// <summary>
    /// Interaktionslogik für AddClassPage.xaml
    /// </summary>
    public partial class AddClassPage
    {
        public AddClassPage(AddClassPageViewModel viewModel)
        {
            InitializeComponent();
            // Focus is asked for before the DataContext is assigned, so typing can start in the
            // search box at once.
            SearchBox.Focus();
            DataContext = viewModel;

            // Lazy query, run once by the loop and again by FirstOrDefault; the loop does not
            // alter IsSelected, so both runs agree.
            IEnumerable<ExternalClassViewModel> selectedValues = viewModel.Items.Where(i => i.IsSelected == true);

            foreach (ExternalClassViewModel value in selectedValues)
            {
                ListView.SelectedItems.Add(value);
            }

            ListView.ScrollIntoView(selectedValues.FirstOrDefault());
        }

        private void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the items whose state changed in this event are listed, so unchanged selections
            // are left alone.
            IEnumerable<ExternalClassViewModel?> deSelected = e.RemovedItems.Cast<ExternalClassViewModel?>();
            IEnumerable<ExternalClassViewModel?> selected = e.AddedItems.Cast<ExternalClassViewModel?>();

            foreach (ExternalClassViewModel? deSelectedItem in deSelected)
            {
                // Each IsSelected change makes the page view model raise IsValid again.
                deSelectedItem.IsSelected = false;
            }

            foreach (ExternalClassViewModel? selectedItem in selected)
            {
                selectedItem.IsSelected = true;
            }
        }

        private void ListViewItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (DataContext is AddClassPageViewModel pageViewModel)
            {
                pageViewModel.ConfirmCurrentSelection();
                // Handling the event keeps the double-click from being processed further after
                // GoNext.
                e.Handled = true;
            }
        }
    }
}
