/*
 * Handles drag and drop in the solution explorer tree. A mouse press records a start point, and a
 * vertical move past the system drag threshold starts a FileDrop drag of the selected items'
 * absolute paths. A drop onto a tree item hands the paths to the Mover. A flag set only while
 * DoDragDrop runs lets the enter, over and drop handlers tell a drag from this tree apart from
 * files dragged in from elsewhere. Drags from this tree move by default, outside drags copy, and
 * holding Control turns a move into a copy.
 */
using solroFen.Studio.Core.Contract.AttachedBehaviors;
using solroFen.Studio.Core.Contract.Controls;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.FileSystem;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace solroFen.Studio.Core.SolutionExplorer
{
    internal class Dragger
    {
        private readonly SolutionExplorerViewModel _solutionExplorer;
        private readonly Mover _mover;
        private readonly StudioTreeView _explorer;
        private readonly IFileSystem _fileSystem;
        /// <summary>
        /// Set only by a mouse press inside this tree; the point from which a drag out of the
        /// explorer is measured.
        /// </summary>
        private Point? _dragStart;
        /// <summary>
        /// True only while a drag started from the explorer itself is in progress.
        /// </summary>
        private bool _isOwnDrag;

        internal Dragger(SolutionExplorerViewModel solutionExplorer, Mover mover, StudioTreeView explorer, IFileSystem fileSystem)
        {
            _solutionExplorer = solutionExplorer;
            _mover = mover;
            _explorer = explorer;
            _fileSystem = fileSystem;
        }

        internal void OnMouseDown(MouseButtonEventArgs e)
        {
            _dragStart = e.GetPosition(_explorer);
        }

        internal void OnMouseUp()
        {
            _dragStart = null;
        }

        internal void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (!_dragStart.HasValue)
            {
                return;
            }

            if (e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            if (!(sender is TreeViewItem sendingTreeViewItem))
            {
                return;
            }

            Point mousePos = e.GetPosition(_explorer);
            // Only vertical distance counts, so a purely horizontal move never starts a drag.
            // Example: with a press at Y=10 and a threshold of 4, a move to Y=13 returns here,
            // while a move to Y=15 starts the drag.
            double dist = Math.Abs((_dragStart.Value - mousePos).Y);
            if (dist <= SystemParameters.MinimumVerticalDragDistance)
            {
                return;
            }

            // Wrap up all selected item names in a DataObject and let the drag and drop operation commence.
            string[] filenames = _solutionExplorer.SelectedItems.Select(i => _fileSystem.GetAbsolutePath(i.SolutionItem)).ToArray();
            var data = new DataObject(DataFormats.FileDrop, filenames);
            // DoDragDrop blocks until the drop ends, so the flag is set for exactly as long as
            // this tree's drag handlers can run for this drag. The finally block resets it even if
            // the drag throws.
            _isOwnDrag = true;
            try
            {
                DragDrop.DoDragDrop(sendingTreeViewItem, data, DragDropEffects.Copy | DragDropEffects.Move);
            }
            finally
            {
                _isOwnDrag = false;
            }
            // Cleared so that further moves without a new press do not start a second drag.
            _dragStart = null;
        }

        internal void OnDragEnterOver(object sender, DragEventArgs e)
        {
            // Only FileDrop data holding a string array is accepted; anything else gets the
            // no-drop effect. The effect chosen here matches OnDrop, which repeats the same
            // own-drag and Control test to pick move or copy.
            if (sender is TreeViewItem receivingTreeViewItem &&
                e.Data.GetDataPresent(DataFormats.FileDrop) && 
                e.Data.GetData(DataFormats.FileDrop) is string[])
            {
                // Marks the item as the current drop target; OnDragLeave, or a completed drop,
                // clears the mark.
                DragDropBehavior.SetIsDragging(receivingTreeViewItem, true);

                if (_isOwnDrag && !e.KeyStates.HasFlag(DragDropKeyStates.ControlKey))
                {
                    e.Effects = DragDropEffects.Move;
                }
                else
                {
                    e.Effects = DragDropEffects.Copy;
                }
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }

            // Handled stops the bubbling drag events at the innermost tree item, so enclosing
            // TreeViewItems do not override the effect chosen here.
            e.Handled = true;
        }

        internal void OnDragLeave(object sender, DragEventArgs e)
        {
            if (sender is TreeViewItem receivingTreeViewItem)
            {
                DragDropBehavior.SetIsDragging(receivingTreeViewItem, false);
            }

            e.Handled = true;
        }

        internal async void OnDrop(object sender, DragEventArgs e)
        {
            if (sender is TreeViewItem receivingTreeViewItem)
            {
                if (receivingTreeViewItem.DataContext is SolutionItemViewModel target)
                {
                    if (e.Data.GetDataPresent(DataFormats.FileDrop))
                    {
                        if (e.Data.GetData(DataFormats.FileDrop) is string[] filenames)
                        {
                            // The own-drag flag is read before the first await, while DoDragDrop
                            // is still running and the flag is still set.
                            if (_isOwnDrag && !e.KeyStates.HasFlag(DragDropKeyStates.ControlKey))
                            {
                                await _mover.MoveAssetsAsync(filenames, target);
                            }
                            else
                            {
                                await _mover.CopyAssetsAsync(filenames, target);
                            }

                            // The drop-target mark is cleared only after the move or copy has
                            // finished.
                            DragDropBehavior.SetIsDragging(receivingTreeViewItem, false);
                        }
                    }
                }
            }

            e.Handled = true;
        }
    }
}
