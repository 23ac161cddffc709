/*
 * Code-behind of the explorer tree. It hands mouse, drag and rename events to two helpers, Dragger
 * and Editor, and keys, routed commands and clipboard actions to the view model and Mover. Tree
 * selection changes set the flags of the selected nodes and pass the list to the view model's
 * selector. Cut and copy put absolute paths on the clipboard as a file drop list. A cut also
 * remembers its nodes in _cutItems, and Paste uses that list to choose between moving and copying.
 * _cutItems is the only state shared between the clipboard handlers.
 */
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Services;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SelectionChangedEventArgs = solroFen.Studio.Core.Contract.Controls.SelectionChangedEventArgs;

namespace solroFen.Studio.Core.SolutionExplorer
{
    /// <summary>
    /// The solution explorer tool window: the tree of the active solution with in-place renaming,
    /// drag and drop, the clipboard commands and the context menu of the selection.
    /// </summary>
    public partial class SolutionExplorer : UserControl
    {
        private readonly SolutionExplorerViewModel _viewModel;
        private readonly Mover _mover;
        private readonly IFileSystem _fileSystem;
        private readonly Editor _editor;
        private readonly Dragger _dragger;
        /// <summary>
        /// Nodes marked by the last cut; while it is non-empty the next paste moves instead of
        /// copying. It starts as an empty list, so ClearCutItems needs no null check.
        /// </summary>
        private List<SolutionItemViewModel> _cutItems = [];

        public SolutionExplorer(SolutionExplorerViewModel viewModel, Mover mover, IFileSystem fileSystem, IPlatform platform)
        {
            // Must run before the helpers are built, as they receive the Explorer control that it
            // creates.
            InitializeComponent();
            _viewModel = viewModel;
            _mover = mover;
            _fileSystem = fileSystem;
            DataContext = viewModel;
            _editor = new Editor(viewModel, Explorer, platform);
            _dragger = new Dragger(viewModel, mover, Explorer, fileSystem);
        }

        private void Explorer_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The tree reports its whole selection; the selector clears the items that left it.
            List<SolutionItemViewModel> selectedItems = e.SelectedItems.OfType<TreeViewItem>()
                .Select(t => t.DataContext)
                .OfType<SolutionItemViewModel>()
                .ToList();
            // The view model's SelectedItems is computed from the IsSelected flags, so the flags
            // are set before the selector's command runs.
            selectedItems.ForEach(item => item.IsSelected = true);
            _viewModel.Selector.SelectionChangedCommand.Execute(selectedItems);
        }

        private void Explorer_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Both helpers receive every left press before the double-click check, including the
            // second click of a double click.
            _dragger.OnMouseDown(e);
            _editor.OnMouseDown(sender, e);

            // A double click opens a file or expands and collapses any other node.
            if (e.ClickCount == 2 && e.OriginalSource is DependencyObject source
                && source.FindAncestor<TreeViewItem>(true)?.DataContext is SolutionItemViewModel { IsEditing: false } item)
            {
                // The IsEditing: false pattern above leaves a node that is being renamed unopened.
                _viewModel.Open(item);
            }
        }

        private void Explorer_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _dragger.OnMouseUp();
            _editor.OnMouseUp(sender, e);
        }

        private void Explorer_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // While a rename is open, Enter commits and Escape cancels. Every other key returns
            // unhandled and reaches the text box, and Enter never opens an item during a rename.
            if (_editor.IsInEditMode)
            {
                if (e.Key == Key.Enter)
                {
                    _editor.CommitEdit();
                    e.Handled = true;
                }
                else if (e.Key == Key.Escape)
                {
                    _editor.CancelEdit();
                    e.Handled = true;
                }

                return;
            }

            // SelectedItem is the first selected node, so with several nodes selected Enter opens
            // only that one.
            if (e.Key == Key.Enter && _viewModel.SelectedItem is SolutionItemViewModel item)
            {
                _viewModel.Open(item);
                e.Handled = true;
            }
        }

        private void Explorer_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // The menu is built again on every opening, so it matches the current selection.
            _viewModel.ContextMenuBuilder.Build();
        }

        /// <summary>
        /// The four drag handlers below forward each tree item's events unchanged to the dragger.
        /// </summary>
        private void TreeViewItem_MouseMove(object sender, MouseEventArgs e) => _dragger.OnMouseMove(sender, e);

        private void TreeViewItem_DragEnterOver(object sender, DragEventArgs e) => _dragger.OnDragEnterOver(sender, e);

        private void TreeViewItem_DragLeave(object sender, DragEventArgs e) => _dragger.OnDragLeave(sender, e);

        private void TreeViewItem_Drop(object sender, DragEventArgs e) => _dragger.OnDrop(sender, e);

        /// <summary>
        /// The rename text box reports loading and focus loss to the editor.
        /// </summary>
        private void EditTextBox_Loaded(object sender, RoutedEventArgs e) => _editor.OnEditTextBoxLoaded(sender, e);

        private void EditTextBox_LostFocus(object sender, RoutedEventArgs e) => _editor.OnEditTextBoxLostFocus(sender, e);

        private void BeginEdit(object sender, ExecutedRoutedEventArgs e) => _editor.BeginEdit();

        /// <summary>
        /// Whether a rename may start is decided by the editor.
        /// </summary>
        private void CanBeginEdit(object sender, CanExecuteRoutedEventArgs e) => _editor.CanEdit(sender, e);

        private void Delete(object sender, ExecutedRoutedEventArgs e) => _viewModel.Delete();

        /// <summary>
        /// Delete is enabled only while something is selected and every selected node may be
        /// deleted.
        /// </summary>
        private void CanDelete(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = _viewModel.CanDelete;

        /// <summary>
        /// Only folders and files go to the clipboard.
        /// </summary>
        private void CanCutOrCopy(object sender, CanExecuteRoutedEventArgs e) =>
            e.CanExecute = _viewModel.SelectedItems.Any() && _viewModel.SelectedItems.All(i => i is AssetViewModel);

        private void Cut(object sender, ExecutedRoutedEventArgs e) => PutSelectionOnClipboard(true);

        private void Copy(object sender, ExecutedRoutedEventArgs e) => PutSelectionOnClipboard(false);

        /// <summary>
        /// The clipboard holds the paths as a file list, as a drag does; cut items are shown dimmed
        /// until they are pasted or something else goes to the clipboard.
        /// </summary>
        private void PutSelectionOnClipboard(bool cut)
        {
            // Clearing first unmarks the nodes of an earlier cut even for a copy, so a copy
            // cancels a pending move.
            ClearCutItems();
            List<SolutionItemViewModel> items = _viewModel.SelectedItems.ToList();
            var files = new StringCollection();
            // Absolute paths are stored; Mover maps the ones inside the target's project back to
            // asset ids.
            files.AddRange(items.Select(i => _fileSystem.GetAbsolutePath(i.SolutionItem)).ToArray());
            // CanCutOrCopy ensures at least one path, because SetFileDropList rejects an empty
            // list.
            Clipboard.SetFileDropList(files);

            if (cut)
            {
                // The list is kept so that Paste knows a cut is pending and the nodes can be
                // unmarked later.
                _cutItems = items;
                _cutItems.ForEach(i => i.IsMarkedForCut = true);
            }
        }

        /// <summary>
        /// Paste needs exactly one target node; a file list placed by another program also enables
        /// it, and is then copied.
        /// </summary>
        private void CanPaste(object sender, CanExecuteRoutedEventArgs e) =>
            e.CanExecute = _viewModel.SelectedItems.Count() == 1 && Clipboard.ContainsFileDropList();

        /// <summary>
        /// Pasting cut items moves them into the selected folder (or the folder of the selected
        /// file); anything else is copied there.
        /// </summary>
        private async void Paste(object sender, ExecutedRoutedEventArgs e)
        {
            if (_viewModel.SelectedItem is not SolutionItemViewModel target)
            {
                return;
            }

            string[] files = Clipboard.GetFileDropList().Cast<string>().ToArray();
            // Example: cut A, then paste on folder F moves A into F; copy A, then paste on F
            // copies it.
            if (_cutItems.Count > 0)
            {
                ClearCutItems();
                // Clearing the clipboard before the move means cut paths can be pasted only once;
                // a later paste is disabled until something new goes on the clipboard.
                Clipboard.Clear();
                await _mover.MoveAssetsAsync(files, target);
            }
            else
            {
                // Mover gives a copy a new name when its name is already taken in the target
                // folder.
                await _mover.CopyAssetsAsync(files, target);
            }
        }

        private void ClearCutItems()
        {
            // Unmarks every cut node and starts a new empty list, so a later paste copies.
            _cutItems.ForEach(i => i.IsMarkedForCut = false);
            _cutItems = [];
        }
    }
}
