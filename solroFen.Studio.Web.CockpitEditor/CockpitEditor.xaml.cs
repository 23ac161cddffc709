/*
 * Connects the editor view to its CockpitEditorViewModel: the constructor stores the view model
 * and sets it as DataContext, and every handler then forwards the user action to it. The static
 * routed commands come with paired Executed and CanExecute handlers. The CanExecute handlers
 * enable child-item creation only when the current selection consists entirely of the matching
 * parent kind. Mouse clicks change the selection. Drag-and-drop handlers accept only serialized
 * TeaserData or WidgetData payloads and create the matching item from the payload's type alone.
 */
using System.Linq;
using System.Windows;
using System.Windows.Input;
using solroFen.Studio.Web.CockpitEditor.CockpitItems;
using solroFen.Studio.Web.CockpitEditor.CockpitItems.Charts;
using solroFen.Studio.Web.CockpitEditor.CockpitItems.Tiles;
using solroFen.Studio.Web.CockpitEditor.CockpitItems.Widgets;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.CockpitEditor;

/// <summary>
/// The cockpit editor.
/// </summary>
public partial class CockpitEditor
{
    /// <summary>
    /// Command to create a new Teaser.
    /// </summary>
    public static RoutedUICommand CreateTeaserCommand { get; } =
        new("Pit.Studio.Web.CreateTeaser", "Pit.Studio.Web.CreateTeaser", typeof(CockpitEditor));
    /// <summary>
    /// Command to create a new Button.
    /// </summary>
    public static RoutedUICommand CreateButtonCommand { get; } =
        new("Pit.Studio.Web.CreateChartButton", "Pit.Studio.Web.CreateChartButton", typeof(CockpitEditor));
    /// <summary>
    /// Command to create a new TileGroup.
    /// </summary>
    public static RoutedUICommand CreateTileGroupCommand { get; } =
        new("Pit.Studio.Web.CreateTileGroup", "Pit.Studio.Web.CreateTileGroup", typeof(CockpitEditor));
    /// <summary>
    /// Command to create a new Tile.
    /// </summary>
    public static RoutedUICommand CreateTileCommand { get; } =
        new("Pit.Studio.Web.CreateTile", "Pit.Studio.Web.CreateTile", typeof(CockpitEditor));
    /// <summary>
    /// Command to create a new ClassChart.
    /// </summary>
    public static RoutedUICommand CreateClassChartCommand { get; } =
        new("Pit.Studio.Web.CreateClassChart", "Pit.Studio.Web.CreateClassChart", typeof(CockpitEditor));
    /// <summary>
    /// Command to create a new ClassSegment.
    /// </summary>
    public static RoutedUICommand CreateClassSegmentCommand { get; } =
        new("Pit.Studio.Web.CreateClassSegment", "Pit.Studio.Web.CreateClassSegment", typeof(CockpitEditor));
    /// <summary>
    /// Command to create a new DonutChart.
    /// </summary>
    public static RoutedUICommand CreateDonutChartCommand { get; } =
        new("Pit.Studio.Web.CreateDonutChart", "Pit.Studio.Web.CreateDonutChart", typeof(CockpitEditor));
    /// <summary>
    /// Command to create a new DonutSegment.
    /// </summary>
    public static RoutedUICommand CreateDonutSegmentCommand { get; } =
        new("Pit.Studio.Web.CreateDonutSegment", "Pit.Studio.Web.CreateDonutSegment", typeof(CockpitEditor));
    /// <summary>
    /// Command to create a new NumericValueChart.
    /// </summary>
    public static RoutedUICommand CreateNumericValueChartCommand { get; } =
        new("Pit.Studio.Web.CreateNumericValueChart", "Pit.Studio.Web.CreateNumericValueChart", typeof(CockpitEditor));

    /// <summary>
    /// The same instance that the constructor assigns to DataContext, so bindings and handlers act
    /// on one shared selection and item state; every handler dereferences it without a null check.
    /// </summary>
    private readonly CockpitEditorViewModel _viewModel;

    private void CreateTeaser(object sender, ExecutedRoutedEventArgs e)
    {
        _viewModel.CreateTeaser();
    }

    private void CanCreateTeaser(object sender, CanExecuteRoutedEventArgs e)
    {
        // The command stays disabled while a teaser exists; once Teaser is set, CreateTeaser can
        // no longer be triggered through this command.
        e.CanExecute = _viewModel.Teaser == null;
    }

    private void CreateButton(object sender, ExecutedRoutedEventArgs e)
    {
        _viewModel.CreateButton();
    }

    private void CanCreateButton(object sender, CanExecuteRoutedEventArgs e)
    {
        // Any() is required because All() is true for an empty sequence; with nothing selected the
        // command is disabled, and with one WidgetViewModel plus one item of another type All()
        // fails.
        e.CanExecute = _viewModel.SelectedItems.Any() &&
                       _viewModel.SelectedItems.All(b => b is WidgetViewModel);
    }

    private void CreateTileGroup(object sender, ExecutedRoutedEventArgs e)
    {
        _viewModel.CreateTileGroup();
    }

    private void CreateTile(object sender, ExecutedRoutedEventArgs e)
    {
        _viewModel.CreateTile();
    }

    private void CanCreateTile(object sender, CanExecuteRoutedEventArgs e)
    {
        // Tiles are created inside tile groups, so every selected item must be a
        // TileGroupViewModel; the same empty-selection guard applies.
        e.CanExecute = _viewModel.SelectedItems.Any() &&
                       _viewModel.SelectedItems.All(b => b is TileGroupViewModel);
    }

    private void CreateClassChart(object sender, ExecutedRoutedEventArgs e)
    {
        _viewModel.CreateClassChart();
    }

    private void CreateClassSegment(object sender, ExecutedRoutedEventArgs e)
    {
        _viewModel.CreateClassSegment();
    }

    private void CanCreateClassSegment(object sender, CanExecuteRoutedEventArgs e)
    {
        // Segments belong to a chart of the same kind, so only a pure ClassChartViewModel
        // selection enables this command.
        e.CanExecute = _viewModel.SelectedItems.Any() &&
                       _viewModel.SelectedItems.All(b => b is ClassChartViewModel);
    }

    private void CreateDonutChart(object sender, ExecutedRoutedEventArgs e)
    {
        _viewModel.CreateDonutChart();
    }

    private void CreateDonutSegment(object sender, ExecutedRoutedEventArgs e)
    {
        _viewModel.CreateDonutSegment();
    }

    private void CanCreateDonutSegment(object sender, CanExecuteRoutedEventArgs e)
    {
        // Mirrors CanCreateClassSegment for donut charts: the selection must be non-empty and
        // contain only DonutChartViewModel items.
        e.CanExecute = _viewModel.SelectedItems.Any() &&
                       _viewModel.SelectedItems.All(b => b is DonutChartViewModel);
    }

    private void CreateNumericValueChart(object sender, ExecutedRoutedEventArgs e)
    {
        _viewModel.CreateNumericValueChart();
    }

    private void Delete(object sender, ExecutedRoutedEventArgs e)
    {
        _viewModel.Delete();
    }

    private void CanDelete(object sender, CanExecuteRoutedEventArgs e)
    {
        // Deletion is gated on SelectedElements rather than SelectedItems, which the create
        // commands check.
        e.CanExecute = _viewModel.SelectedElements.Any();
    }

    private void SelectAll(object sender, ExecutedRoutedEventArgs e)
    {
        _viewModel.SelectAll();
    }

    /// <summary>
    /// Initialisiert eine neue Instanz der <see cref="CockpitEditor"/> Klasse.
    /// </summary>
    public CockpitEditor(CockpitEditorViewModel viewModel)
    {
        InitializeComponent();

        // DataContext is set after InitializeComponent, so the elements built from XAML already
        // exist and their bindings resolve against the view model.
        DataContext = viewModel;
        
        _viewModel = viewModel;

        // Focus is requested on Loaded because the control only joins the visual tree then, and
        // keyboard input reaches it only after it has focus.
        Loaded += CockpitEditor_Loaded;

    }

    private void CockpitEditor_Loaded(object sender, RoutedEventArgs e)
    {
        Keyboard.Focus(this);
    }

    private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
    {
        // OriginalSource is the innermost element that was hit, and its inherited DataContext
        // identifies the cockpit item under the pointer; any click whose element does not carry a
        // CockpitItemViewModel clears the selection.
        if (e.OriginalSource is FrameworkElement fe
            && fe.DataContext is CockpitItemViewModel cockpitControl)
        {
            _viewModel.Select(cockpitControl);
        }
        else
        {
            _viewModel.Deselect();
        }
    }

    private void Teaser_DragOver(object sender, DragEventArgs e)
    {
        // Only a TeaserData payload gets the Move effect and is marked handled; any other payload
        // shows the no-drop effect and keeps routing.
        if (e.Data.GetDataPresent(DataFormats.Serializable) && e.Data.GetData(DataFormats.Serializable) is TeaserData)
        {
            e.Effects = DragDropEffects.Move;
            e.Handled = true;
        }
        else
        {
            e.Effects = DragDropEffects.None;
        }
    }

    private void Teaser_Drop(object sender, DragEventArgs e)
    {
        if (e.Data.GetDataPresent(DataFormats.Serializable) &&
            e.Data.GetData(DataFormats.Serializable) is TeaserData)
        {
            // The dropped TeaserData is used only as a type marker; its contents are not read, and
            // the teaser is created through the view model.
            _viewModel.CreateTeaser();
            e.Handled = true;
        }
    }

    private void Widgets_DragOver(object sender, DragEventArgs e)
    {
        if (e.Data.GetDataPresent(DataFormats.Serializable) && e.Data.GetData(DataFormats.Serializable) is WidgetData)
        {
            e.Effects = DragDropEffects.Move;
            e.Handled = true;
        }
        else
        {
            e.Effects = DragDropEffects.None;
        }
    }

    private void Widgets_Drop(object sender, DragEventArgs e)
    {
        if (e.Data.GetDataPresent(DataFormats.Serializable))
        {
            var data = e.Data.GetData(DataFormats.Serializable) as WidgetData;
            // The as-cast yields null for non-widget payloads, so a TeaserData dropped here
            // creates nothing and leaves the event unhandled.
            if (data != null)
            {
                // The branch is chosen by the payload's runtime type; a WidgetData that matches
                // none of the four checks creates nothing.
                if (data is TileGroupData)
                {
                    _viewModel.CreateTileGroup();
                }
                else if (data is ClassChartData)
                {
                    _viewModel.CreateClassChart();
                }
                else if (data is NumericValueChartData)
                {
                    _viewModel.CreateNumericValueChart();
                }
                else if (data is DonutChartData)
                {
                    _viewModel.CreateDonutChart();
                }

                // Marked handled for every WidgetData, including payloads that matched no branch,
                // so the drop does not route further.
                e.Handled = true;
            }
        }
    }
}
