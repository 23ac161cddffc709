/*
 * Keeps the view models' selection flags in step with the explorer tree's selection and passes the
 * add-attribute and delete commands to the explorer view model. On each selection change, valid
 * items in the event's selection are flagged as selected. Tracked elements missing from that
 * selection are then cleared, and the view model recomputes its selection last. Every handler does
 * nothing unless DataContext is a DomainExplorerViewModel.
 */
using solroFen.Studio.Core.Contract.Extensions;
using System.Collections;
using System.Windows.Input;
using System.Windows.Controls;
using solroFen.Studio.Core.Contract.Controls;
using SelectionChangedEventArgs = solroFen.Studio.Core.Contract.Controls.SelectionChangedEventArgs;

namespace solroFen.Studio.Core.DomainExplorer;

public partial class DomainExplorer
{
    public static RoutedUICommand AddAttributeCommand { get; } = new RoutedUICommand("AddAttribute", "AddAttribute", typeof(DomainExplorer));

    public DomainExplorer(DomainExplorerViewModel viewModel)
    {
        InitializeComponent();
        DataContext = viewModel;
    }

    private void Explorer_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Flags are set before the view model recomputes, so UpdateSelection sees the final state.
        UpdateNewlySelectedItems(e);
        UpdateNewlyDeselectedItems(e);

        if (DataContext is not DomainExplorerViewModel vm)
        {
            return;
        }

        vm.UpdateSelection();
    }

    private void UpdateNewlySelectedItems(SelectionChangedEventArgs e)
    {
        foreach (var item in e.SelectedItems)
        {
            // Each entry must be a TreeViewItem or the cast throws; items whose view model is
            // invalid are never flagged.
            if (((TreeViewItem)item).DataContext is DomainItemViewModel { IsValid: true } selected && !selected.IsSelected)
            {
                selected.IsSelected = true;
            }
        }
    }

    private void UpdateNewlyDeselectedItems(SelectionChangedEventArgs e)
    {
        if (DataContext is DomainExplorerViewModel viewModel)
        {
            foreach (var inspectable in viewModel.SelectedElements)
            {
                if (inspectable is DomainItemViewModel vm)
                {
                    // For example, if A and B were tracked and the event lists A and C, only B is
                    // cleared.
                    if (!TreeViewItemsContains(e.SelectedItems, vm) && vm.IsSelected)
                    {
                        vm.IsSelected = false;
                    }
                }
            }
        }
    }

    private bool TreeViewItemsContains(IEnumerable collection, DomainItemViewModel selected)
    {
        var contains = false;
        foreach (var item in collection)
        {
            // This compares by reference, because DataContext is typed as object.
            if (((TreeViewItem)item).DataContext == selected)
            {
                contains = true;
                break;
            }
        }

        return contains;
    }

    private void AddAttribute(object sender, ExecutedRoutedEventArgs e)
    {
        if (DataContext is DomainExplorerViewModel vm)
        {
            vm.AddAttributes();
        }
    }

    private void Delete(object sender, ExecutedRoutedEventArgs e)
    {
        if (DataContext is DomainExplorerViewModel vm)
        {
            // The task is not awaited, so this handler returns before the deletion finishes.
            vm.DeleteAsync().FireAndForget();
        }
    }
}
