/*
 * Code-behind for a tree view that binds to a DomainExplorerViewModel, mirrors the tree's
 * selection onto item view models and forwards the AddAttribute and Delete commands to that view
 * model. On each selection change it first flags newly selected items, then clears items no longer
 * selected, and only then calls UpdateSelection on the view model.
 */
using System.Collections;
using System.Windows.Controls;
using System.Windows.Input;
using solroFen.Studio.Core.ClassExplorer.Resources;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Contract.Controls;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Menus;
using SelectionChangedEventArgs = solroFen.Studio.Core.Contract.Controls.SelectionChangedEventArgs;

namespace solroFen.Studio.Core.ClassExplorer;

public partial class ClassExplorer
{
    public ClassExplorer(DomainExplorerViewModel viewModel)
    {
        InitializeComponent();
        DataContext = viewModel;
    }

    private void Explorer_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Selected items are flagged before the deselection pass, and both run before
        // UpdateSelection, so the deselection loop reads the view model's SelectedElements as they
        // were before this refresh.
        UpdateNewlySelectedItems(e);
        UpdateNewlyDeselectedItems(e);
        if (DataContext is not DomainExplorerViewModel domainExplorerViewModel)
        {
            return;
        }

        domainExplorerViewModel.UpdateSelection();
    }

    private void UpdateNewlySelectedItems(SelectionChangedEventArgs e)
    {
        foreach (TreeViewItem selectedItem in e.SelectedItems)
        {
            // Invalid items are never flagged even when the tree selects them, and items already
            // selected are not set again.
            if (selectedItem.DataContext is DomainItemViewModel domainItemViewModel && domainItemViewModel.IsValid && !domainItemViewModel.IsSelected)
            {
                domainItemViewModel.IsSelected = true;
            }
        }
    }

    private void UpdateNewlyDeselectedItems(SelectionChangedEventArgs e)
    {
        if (DataContext is DomainExplorerViewModel domainExplorerViewModel)
        {
            foreach (IInspectable selectedElement in domainExplorerViewModel.SelectedElements)
            {
                // An old element is cleared only when no TreeViewItem in the new selection carries
                // it as DataContext; for example, going from A and B to just B clears A only.
                if (selectedElement is DomainItemViewModel oldSelectedItem && !TreeViewItemsContains(e.SelectedItems, oldSelectedItem) && oldSelectedItem.IsSelected)
                {
                    oldSelectedItem.IsSelected = false;
                }
            }
        }
    }

    /// <summary>
    /// Scans linearly and compares each item's DataContext to the view model by reference; an empty
    /// collection gives false.
    /// </summary>
    private bool TreeViewItemsContains(IEnumerable collection, DomainItemViewModel selected)
    {
        bool contains = false;
        foreach (TreeViewItem item in collection)
        {
            if (item.DataContext == selected)
            {
                contains = true;
                break;
            }
        }

        return contains;
    }

    private void AddAttribute(object sender, ExecutedRoutedEventArgs e)
    {
        if (DataContext is DomainExplorerViewModel domainExplorerViewModel)
        {
            domainExplorerViewModel.AddAttributes();
        }
    }
    
    private void Delete(object sender, ExecutedRoutedEventArgs e)
    {
        
        if (DataContext is DomainExplorerViewModel domainExplorerViewModel)
        {
            // Deletion is started without awaiting, so the handler returns before it finishes.
            domainExplorerViewModel.DeleteAsync().FireAndForget();
        }
    }

    /// <summary>
    /// Both the name and the text are "AddAttribute", and ClassExplorer is the owner type.
    /// </summary>
    public static RoutedUICommand AddAttributeCommand { get; } =
        new("AddAttribute", "AddAttribute", typeof(ClassExplorer));
}
