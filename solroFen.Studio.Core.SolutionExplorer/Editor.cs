/*
 * Drives in-place renaming of a single selected item through WPF's editable collection view over
 * that item's parent collection. Beginning, committing and cancelling an edit each look up the
 * default view of the parent's Items and call its edit methods, and IsInEditMode reads the editing
 * state from the same view. The mouse handlers emulate a slow click: a single click on the sole
 * selected item, when that item already has keyboard focus, starts a timer on mouse up. If no
 * further press arrives within the system double-click time, the timer raises the BeginEdit
 * command on the main thread. The edit text box preselects the name up to its last dot, and losing
 * focus commits the edit.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Controls;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.SolutionItems;
using Timer = System.Timers.Timer;

namespace solroFen.Studio.Core.SolutionExplorer
{
    internal class Editor
    {
        private readonly SolutionExplorerViewModel _viewModel;
        private readonly StudioTreeView _explorer;
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, which is why its handler
        /// goes through the platform's OnMainThread.
        /// </summary>
        private readonly Timer _doubleClickTimer;
        /// <summary>
        /// Set by any press with a click count below 2, and cleared only in the timer handler. The
        /// timer begins an edit only while this flag is set.
        /// </summary>
        private bool _singleClick;
        /// <summary>
        /// Set on mouse down when a rename may follow. The next mouse up over a tree item consumes
        /// it by starting the timer.
        /// </summary>
        private bool _beginEditOnMouseUp;
        private readonly IPlatform _platform;

        internal bool IsInEditMode
        {
            get
            {
                var isInEditMode = false;
                System.Collections.Generic.IEnumerable<SolutionItemViewModel> selectedItems = _viewModel.SelectedItems;
                // False unless exactly one editable item is selected and its parent's default view
                // reports an edit in progress. The check is whether any item in that view is being
                // edited, not whether the selected item is.
                if (selectedItems.Count() == 1)
                {
                    SolutionItemViewModel selectedItem = selectedItems.First();
                    if (selectedItem != null && !selectedItem.IsReadonly)
                    {
                        if (selectedItem.Parent is HierarchyObject<SolutionItemViewModel> parent)
                        {
                            // WPF keeps one default view per source collection, so every method
                            // here that asks for the view of parent.Items gets the same instance
                            // and shares its edit state.
                            if (CollectionViewSource.GetDefaultView(parent.Items) is IEditableCollectionView editableView)
                            {
                                isInEditMode = editableView.IsEditingItem;
                            }
                        }
                    }
                }

                return isInEditMode;
            }
        }

        internal Editor(SolutionExplorerViewModel viewModel, StudioTreeView explorer, IPlatform platform)
        {
            _viewModel = viewModel;
            _explorer = explorer;
            _platform = platform;

            _doubleClickTimer = new Timer
            {
                Interval = System.Windows.Forms.SystemInformation.DoubleClickTime
            };
            _doubleClickTimer.Elapsed += LongClickTimer_Elapsed;
        }

        internal void BeginEdit()
        {
            System.Collections.Generic.IEnumerable<SolutionItemViewModel> selectedItems = _viewModel.SelectedItems;
            // Nothing happens for multiple selections, read-only items, or items whose parent is
            // not a HierarchyObject.
            if (selectedItems.Count() == 1)
            {
                SolutionItemViewModel selectedItem = selectedItems.First();
                if (selectedItem != null && !selectedItem.IsReadonly)
                {
                    if (selectedItem.Parent is HierarchyObject<SolutionItemViewModel> parent)
                    {
                        if (CollectionViewSource.GetDefaultView(parent.Items) is IEditableCollectionView editableView)
                        {
                            editableView.EditItem(selectedItem);
                        }
                    }
                }
            }
        }

        internal void CancelEdit()
        {
            System.Collections.Generic.IEnumerable<SolutionItemViewModel> selectedItems = _viewModel.SelectedItems;
            if (selectedItems.Count() == 1)
            {
                SolutionItemViewModel selectedItem = selectedItems.First();
                // Unlike BeginEdit, cancel and commit skip the read-only check, so ending an edit
                // does not depend on that flag.
                if (selectedItem != null)
                {
                    if (selectedItem.Parent is HierarchyObject<SolutionItemViewModel> parent)
                    {
                        if (CollectionViewSource.GetDefaultView(parent.Items) is IEditableCollectionView editableView)
                        {
                            // The view throws if CancelEdit is called when it cannot cancel, so
                            // the guard is required.
                            if (editableView.CanCancelEdit)
                            {
                                editableView.CancelEdit();
                                // Focus goes back from the edit text box to the tree item so that
                                // keyboard navigation continues from it.
                                if (_explorer.GetSelectedItems().FirstOrDefault() is TreeViewItem selectedItemTreeItem)
                                {
                                    selectedItemTreeItem.Focus();
                                }
                            }
                        }
                    }
                }
            }
        }

        internal void CommitEdit()
        {
            System.Collections.Generic.IEnumerable<SolutionItemViewModel> selectedItems = _viewModel.SelectedItems;
            if (selectedItems.Count() == 1)
            {
                SolutionItemViewModel selectedItem = selectedItems.First();
                if (selectedItem != null)
                {
                    if (selectedItem.Parent is HierarchyObject<SolutionItemViewModel> parent)
                    {
                        if (CollectionViewSource.GetDefaultView(parent.Items) is IEditableCollectionView editableView)
                        {
                            editableView.CommitEdit();
                            if (_explorer.GetSelectedItems().FirstOrDefault() is TreeViewItem selectedItemTreeItem)
                            {
                                selectedItemTreeItem.Focus();
                            }
                        }
                    }
                }
            }
        }

        internal void CanEdit(object sender, CanExecuteRoutedEventArgs e)
        {
            // Renaming is refused for a project whose model is a FaultyProject. Otherwise it is
            // allowed whenever SelectedItem is set and not read-only.
            if (_viewModel.SelectedItem is ProjectViewModel project && project.Project is FaultyProject)
            {
                e.CanExecute = false;
            }
            else
            {
                e.CanExecute = _viewModel.SelectedItem != null && !_viewModel.SelectedItem.IsReadonly;
            }
        }

        internal void OnEditTextBoxLoaded(object sender, RoutedEventArgs e)
        {
            if (sender is TextBox textBox)
            {
                SelectEverythingUpToLastDot(textBox);
                textBox.Focus();
            }
        }

        private void SelectEverythingUpToLastDot(TextBox textBox)
        {
            // Example: for "Map.tile.png" the last dot is at index 8, so "Map.tile" is selected
            // and the extension is left out. A name without a dot is selected whole. For
            // ".gitignore" the index is 0, so nothing is selected.
            int index = textBox.Text.LastIndexOf('.');
            if (index == -1)
            {
                textBox.SelectAll();
            }
            else
            {
                textBox.Select(0, index);
            }
        }

        internal void OnEditTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            // Losing focus commits rather than cancels, so clicking elsewhere keeps the typed
            // name. The item is found through the text box's ancestor TreeViewItem, so this does
            // not depend on the current selection.
            if (e.Source is DependencyObject textBox)
            {
                if (textBox.FindAncestor<TreeViewItem>() is TreeViewItem treeViewItem)
                {
                    if (treeViewItem.DataContext is SolutionItemViewModel item)
                    {
                        if (item.Parent is HierarchyObject<SolutionItemViewModel> parent)
                        {
                            if (CollectionViewSource.GetDefaultView(parent.Items) is IEditableCollectionView editableView)
                            {
                                editableView.CommitEdit();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Remember to avoid any pitfalls with WPF's double binding behavior.
        /// </summary>
        internal void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.OriginalSource is DependencyObject treeViewItemHit)
            {
                if (treeViewItemHit.FindAncestor<TreeViewItem>() is TreeViewItem treeViewItem)
                {
                    // Edit mode is triggered on mouse up, when the item is already focused and clicked (but not double-clicked)
                    if (_viewModel.SelectedItems.Count() == 1 && treeViewItem.IsKeyboardFocused && e.ClickCount == 1)
                    {
                        // Only a click on an item that already has keyboard focus arms the rename.
                        // The click that first selects an item therefore never starts an edit.
                        _beginEditOnMouseUp = true;
                    }

                    // A press with ClickCount 2 is the second half of a double click, so it
                    // disarms any pending rename.
                    if (e.ClickCount < 2)
                    {
                        _singleClick = true;
                    }
                    else
                    {
                        _beginEditOnMouseUp = false;
                        e.Handled = true; // Needed to work around drag/drop issues.
                    }

                    // Every press over a tree item stops a running timer. A second click within
                    // the double-click period therefore cancels the pending rename before it
                    // fires.
                    _doubleClickTimer.Stop();
                }
            }
        }

        internal void OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (e.OriginalSource is DependencyObject treeViewItemHit)
            {
                if (treeViewItemHit.FindAncestor<TreeViewItem>() != null)
                {
                    // We need to give Windows time to register whether the user is trying to perform a double click.
                    // Intercepting a double click would prevent default expand/collapse of TreeViewItems.
                    if (_beginEditOnMouseUp)
                    {
                        _doubleClickTimer.Start();
                        // Disarmed at once, so a later mouse up without a new qualifying press
                        // does not restart the timer.
                        _beginEditOnMouseUp = false;
                    }
                }
            }
        }

        private void LongClickTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Executing a WPF routed command has to happen on the UI thread, so the work is queued
            // there from the timer thread.
            _platform.OnMainThread(() =>
            {
                if (_singleClick)
                {
                    // With a null target, the routed command is sent from the element with
                    // keyboard focus, which is the focused tree item that armed the rename.
                    StudioCommands.BeginEdit.Execute(null, null);
                }

                _singleClick = false;
                // Stopping here makes the timer fire once. A System.Timers.Timer otherwise repeats
                // every interval by default.
                _doubleClickTimer.Stop();
            });
        }
    }
}
