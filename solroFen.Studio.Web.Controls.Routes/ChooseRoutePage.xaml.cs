/*
 * Code-behind for a route-choosing page: the constructor focuses the search box and binds the
 * given view model as the data context, and tree and list events are passed on to that view model.
 * A multi-select tree's selection event is mirrored onto the IsSelected flags of node view models,
 * and a double-click confirms the current selection.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SelectionChangedEventArgs = solroFen.Studio.Core.Contract.Controls.SelectionChangedEventArgs;

namespace solroFen.Studio.Web.Controls.Routes
{
    public partial class ChooseRoutePage
    {
        public ChooseRoutePage(ChooseRoutePageViewModel viewModel)
        {
            this.InitializeComponent();

            this.SearchBox.Focus();

            this.ViewModel = viewModel;
            this.DataContext = viewModel;
        }

        public ChooseRoutePageViewModel ViewModel { get; }

        private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (this.DataContext is ChooseRoutePageViewModel viewModel)
            {
                viewModel.Invalidate();
            }
        }

        /// <summary>
        /// The event's SelectedItems is treated as the whole selection, so any node the view model
        /// lists as selected but the event omits gets cleared.
        /// </summary>
        private void TreeView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            foreach (var item in e.SelectedItems.OfType<TreeViewItem>())
            {
                if (item.DataContext is NodeViewModel viewModel)
                {
                    viewModel.IsSelected = true;
                }
            }

            foreach (var selectedItem in this.ViewModel.SelectedItems)
            {
                if (!e.SelectedItems.OfType<TreeViewItem>().Any(i => i.DataContext == selectedItem))
                {
                    selectedItem.IsSelected = false;
                }
            }
        }

        private void ListViewItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (this.DataContext is ChooseRoutePageViewModel viewModel)
            {
                viewModel.ConfirmCurrentSelection();
                // Marking the event handled stops the double-click from routing further up the
                // visual tree.
                e.Handled = true;
            }
        }
    }
}
