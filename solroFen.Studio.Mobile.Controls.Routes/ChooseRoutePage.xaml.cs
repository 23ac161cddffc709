/*
 * Code-behind for the route tree page. It focuses the search box and binds to the given view
 * model. It copies the tree's selection into the nodes' IsSelected flags and makes the view model
 * raise IsValid again after every change. A double-click on an item confirms the current
 * selection.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SelectionChangedEventArgs = solroFen.Studio.Core.Contract.Controls.SelectionChangedEventArgs;

namespace solroFen.Studio.Mobile.Controls.Routes;

public partial class ChooseRoutePage
{
    public ChooseRoutePage(ChooseRoutePageViewModel viewModel)
    {
        InitializeComponent();

        SearchBox.Focus();

        ViewModel = viewModel;
        DataContext = viewModel;
    }

    public ChooseRoutePageViewModel ViewModel { get; }

    private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
        ViewModel.Invalidate();
    }

    /// <summary>
    /// Keeps the view model's selection the same as the tree's.
    /// </summary>
    private void TreeView_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Only tree items whose data is a NodeViewModel count, and every other node is cleared so
        // that SelectedItems matches the tree.
        var selected = e.SelectedItems.OfType<TreeViewItem>().Select(i => i.DataContext).OfType<NodeViewModel>().ToList();

        foreach (var node in ViewModel.AllItems)
        {
            node.IsSelected = selected.Contains(node);
        }

        ViewModel.Invalidate();
    }

    private void TreeViewItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
        // Confirming runs the GoNext callback that ChooseRouteWizardViewModel passes in.
        ViewModel.ConfirmCurrentSelection();
        e.Handled = true;
    }
}
