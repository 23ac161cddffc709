/*
 * Hands the whole selection reported by the multi-select tree on to the IsSelected marks of the
 * attribute view models. A double-click on an item confirms the current selection through the view
 * model.
 */
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace solroFen.Studio.Core.Contract.Referencing.Attributes;

public partial class ChooseAttributePage
{
    public ChooseAttributePage(ChooseAttributePageViewModel viewModel)
    {
        InitializeComponent();
        SearchBox.Focus();
        DataContext = viewModel;
    }

    /// <summary>
    /// The tree reports its whole selection: those items are marked, every other marked item is
    /// unmarked.
    /// </summary>
    private void TreeView_SelectionChanged(object sender, Controls.SelectionChangedEventArgs e)
    {
        // Until the view model is set, or if the DataContext is of another type, the event is
        // ignored.
        if (DataContext is not ChooseAttributePageViewModel viewModel)
        {
            return;
        }

        // Only containers whose DataContext is an attribute view model are kept.
        var selected = e.SelectedItems.Cast<TreeViewItem>().Select(i => i.DataContext).OfType<AttributeViewModel>().ToList();

        // A copy of the current marks is walked, so that only items the tree no longer reports are
        // unmarked.
        foreach (var attributeViewModel in viewModel.SelectedItems.ToList().Where(a => !selected.Contains(a)))
        {
            attributeViewModel.IsSelected = false;
        }

        selected.ForEach(a => a.IsSelected = true);
    }

    private void TreeViewItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
        if (DataContext is ChooseAttributePageViewModel viewModel)
        {
            viewModel.ConfirmCurrentSelection();
            // Marking the event handled stops enclosing tree items from confirming a second time.
            e.Handled = true;
        }
    }
}
