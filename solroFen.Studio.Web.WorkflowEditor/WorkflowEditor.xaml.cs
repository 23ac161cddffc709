/*
 * Each create command forwards to the editor's view model. Items of the workflow get a point from
 * Editor.GetMouseOrViewPortCenter, while children get no point and have their own can-execute
 * check on the view model. Delete and its can-execute check also go straight to the view model,
 * and this control keeps no editing state of its own. Drag and drop accepts only WorkflowItemData
 * under the Serializable format. The drop position is measured against Editor.Content and shifted
 * by Editor.ItemOffset before the view model places the item. On load, keyboard focus moves to
 * Editor so key gestures have a starting element.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Web.WorkflowEditor;

/// <summary>
/// The document of a web workflow: the workflow editor control over the editor's view model. It
/// handles the Create commands (items of the workflow at the mouse or the middle of the view,
/// children in the one selected item), deleting the selection and dropping toolbox entries.
/// </summary>
public partial class WorkflowEditor : UserControl
{
    /// <summary>
    /// Every command uses one string as both its text and its name, and all of them are owned by
    /// this control. A routed command does nothing by itself: invoking it raises routed events that
    /// run the first matching command binding found along the element tree.
    /// </summary>
    public static RoutedUICommand CreateEdgeCommand { get; } =
        new("Pit.Studio.Web.CreateEdge", "Pit.Studio.Web.CreateEdge", typeof(WorkflowEditor));

    public static RoutedUICommand CreateRouteCommand { get; } =
        new("Pit.Studio.Web.CreateRoute", "Pit.Studio.Web.CreateRoute", typeof(WorkflowEditor));

    public static RoutedUICommand CreateActionCommand { get; } =
        new("Pit.Studio.Web.CreateAction", "Pit.Studio.Web.CreateAction", typeof(WorkflowEditor));

    public static RoutedUICommand CreateContextMenuCommand { get; } =
        new("Pit.Studio.Web.CreateContextMenu", "Pit.Studio.Web.CreateContextMenu", typeof(WorkflowEditor));

    public static RoutedUICommand CreateContextMenuItemCommand { get; } =
        new("Pit.Studio.Web.CreateContextMenuItem", "Pit.Studio.Web.CreateContextMenuItem", typeof(WorkflowEditor));

    public static RoutedUICommand CreateListViewCommand { get; } =
        new("Pit.Studio.Web.CreateList", "Pit.Studio.Web.CreateList", typeof(WorkflowEditor));

    public static RoutedUICommand CreateColumnCommand { get; } =
        new("Pit.Studio.Web.CreateColumn", "Pit.Studio.Web.CreateColumn", typeof(WorkflowEditor));

    public static RoutedUICommand CreateFormCommand { get; } =
        new("Pit.Studio.Web.CreateForm", "Pit.Studio.Web.CreateForm", typeof(WorkflowEditor));

    public static RoutedUICommand CreateSectionCommand { get; } =
        new("Pit.Studio.Web.CreateSection", "Pit.Studio.Web.CreateSection", typeof(WorkflowEditor));

    public static RoutedUICommand CreateFieldCommand { get; } =
        new("Pit.Studio.Web.CreateField", "Pit.Studio.Web.CreateField", typeof(WorkflowEditor));

    public static RoutedUICommand CreateTabBarCommand { get; } =
        new("Pit.Studio.Web.CreateTabBar", "Pit.Studio.Web.CreateTabBar", typeof(WorkflowEditor));

    public static RoutedUICommand CreateTabCommand { get; } =
        new("Pit.Studio.Web.CreateTab", "Pit.Studio.Web.CreateTab", typeof(WorkflowEditor));

    public static RoutedUICommand CreateWizardCommand { get; } =
        new("Pit.Studio.Web.CreateWizard", "Pit.Studio.Web.CreateWizard", typeof(WorkflowEditor));

    public static RoutedUICommand CreatePageCommand { get; } =
        new("Pit.Studio.Web.CreatePage", "Pit.Studio.Web.CreatePage", typeof(WorkflowEditor));

    public static RoutedUICommand CreateButtonCommand { get; } =
        new("Pit.Studio.Web.CreateViewButton", "Pit.Studio.Web.CreateViewButton", typeof(WorkflowEditor));

    public static RoutedUICommand CreateKanbanViewCommand { get; } =
        new("Pit.Studio.Web.CreateKanbanView", "Pit.Studio.Web.CreateKanbanView", typeof(WorkflowEditor));

    public static RoutedUICommand CreateGanttViewCommand { get; } =
        new("Pit.Studio.Web.CreateGanttView", "Pit.Studio.Web.CreateGanttView", typeof(WorkflowEditor));

    public static RoutedUICommand CreateMatrixViewCommand { get; } =
        new("Pit.Studio.Web.CreateMatrixView", "Pit.Studio.Web.CreateMatrixView", typeof(WorkflowEditor));

    public static RoutedUICommand CreateTimelineViewCommand { get; } =
        new("Pit.Studio.Web.CreateTimelineView", "Pit.Studio.Web.CreateTimelineView", typeof(WorkflowEditor));

    public static RoutedUICommand CreateSchedulerViewCommand { get; } =
        new("Pit.Studio.Web.CreateSchedulerView", "Pit.Studio.Web.CreateSchedulerView", typeof(WorkflowEditor));

    public static RoutedUICommand CreateRecurrenceViewCommand { get; } =
        new("Pit.Studio.Web.CreateRecurrenceView", "Pit.Studio.Web.CreateRecurrenceView", typeof(WorkflowEditor));

    public static RoutedUICommand CreateNoteCommand { get; } =
        new("Pit.Studio.Web.CreateNote", "Pit.Studio.Web.CreateNote", typeof(WorkflowEditor));

    /// <summary>
    /// Holds the same object as DataContext, typed so the handlers can call it without casting.
    /// </summary>
    private readonly WebWorkflowEditorViewModel _viewModel;

    public WorkflowEditor(WebWorkflowEditorViewModel viewModel)
    {
        // Builds the elements declared in the markup, including Editor, which the focus, position
        // and drop code below all use.
        InitializeComponent();

        // Setting DataContext here makes the view model the binding source for this control and,
        // by inheritance, its child elements.
        DataContext = viewModel;
        _viewModel = viewModel;

        Loaded += WorkflowEditor_Loaded;
    }

    private void WorkflowEditor_Loaded(object sender, RoutedEventArgs e)
    {
        // Key gestures start at the focused element, which exists only once the view is loaded.
        Keyboard.Focus(Editor);
    }

    /// <summary>
    /// Used only by the commands for items of the workflow; the point comes from the mouse when the
    /// command carries it, otherwise from the middle of the visible view.
    /// </summary>
    private Point GetPosition(ExecutedRoutedEventArgs e) => Editor.GetMouseOrViewPortCenter(e);

    private void CanCreateItem(object sender, CanExecuteRoutedEventArgs e)
    {
        // Disables each command that uses this check until a workflow is open, so no create
        // reaches the view model without one.
        e.CanExecute = _viewModel.Workflow is not null;
    }

    private void CreateEdge(object sender, ExecutedRoutedEventArgs e)
    {
        _viewModel.CreateEdge(GetPosition(e));
    }

    private void CreateRoute(object sender, ExecutedRoutedEventArgs e)
    {
        _viewModel.CreateRoute(GetPosition(e));
    }

    private void CreateAction(object sender, ExecutedRoutedEventArgs e)
    {
        _viewModel.CreateAction(GetPosition(e));
    }

    private void CreateContextMenu(object sender, ExecutedRoutedEventArgs e)
    {
        _viewModel.CreateContextMenu(GetPosition(e));
    }

    private void CreateContextMenuItem(object sender, ExecutedRoutedEventArgs e)
    {
        // Takes no point: the view model decides where the entry goes from the current selection.
        _viewModel.CreateContextMenuItem();
    }

    private void CanCreateContextMenuItem(object sender, CanExecuteRoutedEventArgs e)
    {
        // The view model answers whether the selection can take this child; the command stays
        // disabled otherwise.
        e.CanExecute = _viewModel.CanCreateContextMenuItem();
    }

    private void CreateListView(object sender, ExecutedRoutedEventArgs e)
    {
        _viewModel.CreateListView(GetPosition(e));
    }

    private void CreateColumn(object sender, ExecutedRoutedEventArgs e)
    {
        // Like the other child creates below, this passes no position and relies on the matching
        // can-execute handler.
        _viewModel.CreateColumn();
    }

    private void CanCreateColumn(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = _viewModel.CanCreateColumn();
    }

    private void CreateForm(object sender, ExecutedRoutedEventArgs e)
    {
        _viewModel.CreateForm(GetPosition(e));
    }

    private void CreateSection(object sender, ExecutedRoutedEventArgs e)
    {
        _viewModel.CreateSection();
    }

    private void CanCreateSection(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = _viewModel.CanCreateSection();
    }

    private void CreateField(object sender, ExecutedRoutedEventArgs e)
    {
        _viewModel.CreateField();
    }

    private void CanCreateField(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = _viewModel.CanCreateField();
    }

    private void CreateTabBar(object sender, ExecutedRoutedEventArgs e)
    {
        _viewModel.CreateTabBar(GetPosition(e));
    }

    private void CreateTab(object sender, ExecutedRoutedEventArgs e)
    {
        _viewModel.CreateTab();
    }

    private void CanCreateTab(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = _viewModel.CanCreateTab();
    }

    private void CreateWizard(object sender, ExecutedRoutedEventArgs e)
    {
        _viewModel.CreateWizard(GetPosition(e));
    }

    private void CreatePage(object sender, ExecutedRoutedEventArgs e)
    {
        _viewModel.CreatePage();
    }

    private void CanCreatePage(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = _viewModel.CanCreatePage();
    }

    private void CreateButton(object sender, ExecutedRoutedEventArgs e)
    {
        // Creates a button in the selected item, so it is gated by CanCreateButton rather than by
        // CanCreateItem.
        _viewModel.CreateButton();
    }

    private void CanCreateButton(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = _viewModel.CanCreateButton();
    }

    private void CreateKanbanView(object sender, ExecutedRoutedEventArgs e)
    {
        _viewModel.CreateKanbanView(GetPosition(e));
    }

    private void CreateGanttView(object sender, ExecutedRoutedEventArgs e)
    {
        _viewModel.CreateGanttView(GetPosition(e));
    }

    private void CreateMatrixView(object sender, ExecutedRoutedEventArgs e)
    {
        _viewModel.CreateMatrixView(GetPosition(e));
    }

    private void CreateTimelineView(object sender, ExecutedRoutedEventArgs e)
    {
        _viewModel.CreateTimelineView(GetPosition(e));
    }

    private void CreateSchedulerView(object sender, ExecutedRoutedEventArgs e)
    {
        _viewModel.CreateSchedulerView(GetPosition(e));
    }

    private void CreateRecurrenceView(object sender, ExecutedRoutedEventArgs e)
    {
        _viewModel.CreateRecurrenceView(GetPosition(e));
    }

    private void CreateNote(object sender, ExecutedRoutedEventArgs e)
    {
        // Notes are placed like items of the workflow, at the mouse or the middle of the view.
        _viewModel.CreateNote(GetPosition(e));
    }

    private void Delete(object sender, ExecutedRoutedEventArgs e)
    {
        // Deletes whatever the view model holds as selected; the view passes nothing.
        _viewModel.Delete();
    }

    private void CanDelete(object sender, CanExecuteRoutedEventArgs e)
    {
        // Keeps Delete disabled while the view model reports nothing deletable.
        e.CanExecute = _viewModel.CanDelete();
    }

    private void View_DragOver(object sender, DragEventArgs e)
    {
        // A copy effect is shown only for a workflow item entry; any other data gets no effect, so
        // the cursor shows that nothing can be dropped here. Marking the event handled stops
        // ancestors from overriding the effect.
        e.Effects = e.Data.GetData(DataFormats.Serializable) is WorkflowItemData ? DragDropEffects.Copy : DragDropEffects.None;
        e.Handled = true;
    }

    /// <summary>
    /// A toolbox entry dropped on the editor adds its item where it was dropped.
    /// </summary>
    private void View_Drop(object sender, DragEventArgs e)
    {
        // Leaves the event unhandled for foreign data, and also when Editor has no content, since
        // the position below is measured against that content.
        if (e.Data.GetData(DataFormats.Serializable) is not WorkflowItemData data || Editor.Content is null)
        {
            return;
        }

        // Relative to Editor.Content, so scrolling or panning of the outer view does not change
        // the value.
        var position = e.GetPosition(Editor.Content);
        // ItemOffset moves the point into item coordinates; for example, a drop at (40, 30) with
        // an offset of (100, 200) gives (140, 230).
        _viewModel.Drop(data, new Point(position.X + Editor.ItemOffset.X, position.Y + Editor.ItemOffset.Y));
        // Set only after the view model received the drop, so an ignored drop can still reach
        // other handlers.
        e.Handled = true;
    }
}
