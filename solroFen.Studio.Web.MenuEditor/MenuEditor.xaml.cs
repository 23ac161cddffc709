/*
 * Code-behind for the menu editor view. It sets the view model as DataContext and forwards the
 * create-item, create-filter and delete routed commands to it. A mouse click selects the clicked
 * menu item or else clears the selection. Dragging serialized MenuItemData onto the view creates
 * menu items, and only a top-level drop target is passed along. A CanExecute handler decides
 * whether a sub item may be created from the current selection.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.MenuEditor;

/// <summary>
/// Repräsentiert die View des MenuEditors.
/// </summary>
public partial class MenuEditor
{
    #region Members

    private readonly MenuEditorViewModel _viewModel;

    #endregion

    #region Public properties

    /// <summary>
    /// These are static, so XAML command bindings and MenuEditorComponent share the same instances.
    /// The component registers them under the Pit.Studio.Web.* ids.
    /// </summary>
    public static RoutedUICommand CreateMenuItemCommand { get; } = new RoutedUICommand("CreateMenuItem", "CreateMenuItem", typeof(MenuEditor));
    public static RoutedUICommand CreateFilterCommand { get; } = new RoutedUICommand("CreateFilter", "CreateFilter", typeof(MenuEditor));

    #endregion

    #region Constructors

    /// <summary>
    /// Erstellt eine neue Instanz der <see cref="MenuEditor" />-Klasse.
    /// </summary>
    /// <param name="viewModel">Das zugrundeliegende <see cref="MenuEditorViewModel" />.</param>
    public MenuEditor(MenuEditorViewModel viewModel)
    {
        InitializeComponent();

        // DataContext drives the XAML bindings, and the typed field serves the handlers below.
        DataContext = viewModel;
        _viewModel = viewModel;
    }

    #endregion

    #region Eventhandler

    private void CreateMenuItem(object sender, ExecutedRoutedEventArgs e)
    {
        _viewModel.CreateMenuItem();
    }

    private void CreateFilter(object sender, ExecutedRoutedEventArgs e)
    {
        _viewModel.CreateFilter();
    }

    private void Delete(object sender, ExecutedRoutedEventArgs e)
    {
        _viewModel.Delete();
    }

    private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
    {
        // OriginalSource is the innermost element that was hit, and its DataContext usually comes
        // from the enclosing template. A click anywhere inside an item therefore finds that item's
        // view model, while empty space falls through to Deselect.
        if (e.OriginalSource is FrameworkElement fw)
        {
            if (fw.DataContext is MenuItemViewModel vm)
            {
                _viewModel.Select(vm);
                return;
            }
        }

        _viewModel.Deselect();
    }

    #endregion

    private void Explorer_DragOver(object sender, DragEventArgs e)
    {
        // Only serialized MenuItemData is handled. Other payloads leave Effects and Handled
        // untouched.
        if (e.Data.GetDataPresent(DataFormats.Serializable) && e.Data.GetData(DataFormats.Serializable) is MenuItemData)
        {
            if (e.OriginalSource is FrameworkElement { DataContext: MenuItemViewModel vm })
            {
                // A top-level target (Parent null) or empty space shows Copy, and a nested item
                // shows None.
                e.Effects = vm.Parent is null ? DragDropEffects.Copy : DragDropEffects.None;
            }
            else
            {
                e.Effects = DragDropEffects.Copy;
            }

            e.Handled = true;
        }
    }

    private void Explorer_Drop(object sender, DragEventArgs e)
    {
        if (e.Data.GetDataPresent(DataFormats.Serializable) && e.Data.GetData(DataFormats.Serializable) is MenuItemData)
        {

            // If the target is top-level, it is passed to CreateMenuItem. A nested target or empty
            // space calls CreateMenuItem without a target.
            if (e.OriginalSource is FrameworkElement { DataContext: MenuItemViewModel vm })
            {
                if (vm.Parent is null)
                {
                    _viewModel.CreateMenuItem(vm);
                }
                else
                {
                    _viewModel.CreateMenuItem();
                }
            }
            else
            {
                _viewModel.CreateMenuItem();
            }

            e.Handled = true;
        }
    }

    private void CanCreateSubMenuItem(object sender, CanExecuteRoutedEventArgs e)
    {
        // All returns true for an empty selection, so the command is enabled when nothing is
        // selected. Any selected item that is not a menu item, or that has a parent, disables it.
        e.CanExecute = _viewModel.SelectedItems.All(i =>
        {
            if (i is not MenuItemViewModel vm)
            {
                return false;
            }

            return vm.MenuItem.Parent is null;
        });
    }
}
