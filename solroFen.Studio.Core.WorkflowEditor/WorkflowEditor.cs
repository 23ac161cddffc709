/*
 * Hosts workflow items on a zoomable, pannable canvas and turns mouse, wheel and keyboard input
 * into selection, marquee selection, dragging, panning, zooming and auto-scrolling at the edges. A
 * mouse press records anchor points. The first move past the system drag distance fixes a mouse
 * handling mode, later moves act on that mode, and the release commits moves or pending
 * deselections and clears all gesture state. Selection, clipboard and undo go to a
 * WorkflowEditorViewModel when it is the DataContext; without one, selection falls back to setting
 * IsSelected on the controls and raising SelectionChanged. UpdateDimension keeps ItemOffset at the
 * top-left of the items' bounding box, and content coordinates become item positions by adding it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using solroFen.Studio.Core.Commanding;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.Menus;
using solroFen.Studio.Core.Shell.Scrolling;

namespace solroFen.Studio.Core.WorkflowEditor;

public class WorkflowEditor : ItemsControl
{
    public static readonly DependencyProperty ContentWidthProperty = DependencyProperty.Register(nameof(ContentWidth), typeof(double), typeof(WorkflowEditor), new FrameworkPropertyMetadata());

    public static readonly DependencyProperty ContentHeightProperty = DependencyProperty.Register(nameof(ContentHeight), typeof(double), typeof(WorkflowEditor), new FrameworkPropertyMetadata());

    /// <summary>
    /// Binds two-way by default, so zoom changes from the wheel or the combo box flow back to a
    /// bound source.
    /// </summary>
    public static readonly DependencyProperty ZoomLevelProperty = DependencyProperty.Register(nameof(ZoomLevel), typeof(double), typeof(WorkflowEditor), new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

    /// <summary>
    /// The smallest and largest of these percentages bound every zoom change, and GetContentScale
    /// snaps wheel zooming onto them; "25%" parses to 0.25.
    /// </summary>
    public static readonly DependencyProperty MajorZoomLevelsProperty = DependencyProperty.Register(nameof(MajorZoomLevels), typeof(string[]), typeof(WorkflowEditor), new FrameworkPropertyMetadata(new string[] { "25%", "50%", "100%", "200%", "400%" }));

    public static readonly DependencyProperty IssuesProperty = DependencyProperty.Register(nameof(Issues), typeof(IList<ValidationIssue>), typeof(WorkflowEditor), new FrameworkPropertyMetadata());

    public static readonly DependencyProperty IssuesCommandProperty = DependencyProperty.Register(nameof(IssuesCommand), typeof(ICommand), typeof(WorkflowEditor), new FrameworkPropertyMetadata());
    /// <summary>
    /// Root item containers captured when a drag starts, each with the vector from its top-left to
    /// the press point, so each keeps its grab point under the cursor.
    /// </summary>
    private readonly List<DragInfo> _draggedItems = [];

    /// <summary>
    /// Items whose deselection waits for mouse-up, so that pressing on an already selected item and
    /// then dragging moves the whole selection instead of deselecting part of it first.
    /// </summary>
    private readonly List<SelectableWorkflowControl> _itemsToDeselectOnMouseUp = [];

    /// <summary>
    /// Fires every 100 ms while dragging or marquee selecting to drive ScrollOnEdges; it raises
    /// Elapsed on a thread-pool thread, so its handler marshals onto the dispatcher.
    /// </summary>
    private readonly System.Timers.Timer _dragTimer = new()
    {
        Interval = 100d,
        AutoReset = true
    };

    private ZoomViewer? _workspace;

    private FrameworkElement? _marquee;

    private MouseHandlingMode? _mouseHandlingMode;

    private Point? _mouseDownPoint;

    /// <summary>
    /// ItemOffset at the press, so MoveElements can rebuild the starting position even if
    /// UpdateDimension shifts ItemOffset during the drag.
    /// </summary>
    private Point? _mouseDownItemOffset;

    /// <summary>
    /// The press point in overlay coordinates, where the marquee is drawn; content coordinates in
    /// _mouseDownPoint are used for hit testing.
    /// </summary>
    private Point? _mouseDownOverlayPoint;

    private Point? _lastPanPosition;

    /// <summary>
    /// Where the context menu was opened, in content coordinates; while it is set, pasting targets
    /// this point instead of the live mouse position.
    /// </summary>
    private Point? _contextMenuPosition;

    static WorkflowEditor()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(WorkflowEditor), new FrameworkPropertyMetadata(typeof(WorkflowEditor)));
    }

    public WorkflowEditor()
    {
        // Only SelectAll has no CanExecute handler; the other commands report CanExecute only when
        // a WorkflowEditorViewModel is present, and otherwise the default false stands.
        CommandBindings.Add(new CommandBinding(ApplicationCommands.SelectAll, SelectAllRootItems));
        CommandBindings.Add(new CommandBinding(ApplicationCommands.Undo, Undo, CanUndo));
        CommandBindings.Add(new CommandBinding(ApplicationCommands.Redo, Redo, CanRedo));
        CommandBindings.Add(new CommandBinding(ApplicationCommands.Copy, Copy, CanCopy));
        CommandBindings.Add(new CommandBinding(ApplicationCommands.Cut, Cut, CanCut));
        CommandBindings.Add(new CommandBinding(ApplicationCommands.Paste, Paste, CanPaste));

        _dragTimer.Elapsed += DragTimer_Elapsed;
        ContextMenuOpening += WorkflowEditor_ContextMenuOpening;
        ContextMenuClosing += WorkflowEditor_ContextMenuClosing;
        Loaded += WorkflowEditor_Loaded;
    }

    public double ContentWidth
    {
        get => (double)GetValue(ContentWidthProperty);
        set => SetCurrentValue(ContentWidthProperty, value);
    }

    public double ContentHeight
    {
        get => (double)GetValue(ContentHeightProperty);
        set => SetCurrentValue(ContentHeightProperty, value);
    }

    public double ZoomLevel
    {
        get => (double)GetValue(ZoomLevelProperty);
        set => SetCurrentValue(ZoomLevelProperty, value);
    }

    public string[] MajorZoomLevels
    {
        get => (string[])GetValue(MajorZoomLevelsProperty);
        set => SetCurrentValue(MajorZoomLevelsProperty, value);
    }

    public IList<ValidationIssue>? Issues
    {
        get => (IList<ValidationIssue>?)GetValue(IssuesProperty);
        set => SetCurrentValue(IssuesProperty, value);
    }

    public ICommand? IssuesCommand
    {
        get => (ICommand?)GetValue(IssuesCommandProperty);
        set => SetCurrentValue(IssuesCommandProperty, value);
    }

    public event SelectionChangedEventHandler? SelectionChanged;

    public event ElementsMovedEventHandler? ElementsMoved;

    /// <summary>
    /// Top-left of the union of all item rectangles, set by UpdateDimension; adding it converts a
    /// content coordinate into an item position.
    /// </summary>
    public Point ItemOffset { get; private set; }

    public FrameworkElement? Content { get; private set; }

    public ComboBox? ComboBox { get; private set; }

    public ScrollViewer? ScrollViewer { get; private set; }

    protected override DependencyObject GetContainerForItemOverride()
    {
        // Each generated container keeps a reference back to this editor.
        return new WorkflowItemContainer(this);
    }

    protected override bool IsItemItsOwnContainerOverride(object item)
    {
        return item is WorkflowItemContainer || base.IsItemItsOwnContainerOverride(item);
    }

    private void WorkflowEditor_Loaded(object sender, RoutedEventArgs e)
    {
        // Dimensions are computed only once loaded, because containers and their item controls do
        // not exist before that; centering then uses the final content size.
        UpdateDimension();
        CenterOnContent();
    }

    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();
        Content = (ItemsPresenter)GetTemplateChild("PART_Content");
        _workspace = (ZoomViewer)GetTemplateChild("PART_Workspace");
        _marquee = (FrameworkElement)GetTemplateChild("PART_Marquee");
        ComboBox = (ComboBox?)GetTemplateChild("PART_ComboBox");
        // Closing the drop-down and pressing Enter both apply the typed or chosen zoom level
        // through ComboBox_DropDownClosed.
        ComboBox.DropDownClosed += ComboBox_DropDownClosed;
        ComboBox.KeyDown += ComboBox_KeyDown;
        ScrollViewer = (ScrollViewer?)GetTemplateChild("PART_ScrollViewer");
    }

    public void CenterOnContent()
    {
        _workspace?.CenterOnContent();
    }

    public Point GetViewPortCenter()
    {
        return _workspace.GetViewPortCenterInContent();
    }

    public void ScrollIntoView(IWorkflowItemViewModel item)
    {
        if (ItemContainerGenerator.ContainerFromItem(item) is WorkflowItemContainer container)
            container.BringIntoView();
    }

    protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
    {
        base.OnItemsChanged(e);
        UpdateDimension();
    }

    /// <summary>
    /// Computes the bounding box of all item controls that have a concrete size, makes its location
    /// the new ItemOffset and its size the content size, then shifts the workspace by how far
    /// ItemOffset moved. Example: two items at (100,50) sized 80x40 and at (300,200) sized 60x30
    /// give a box at (100,50) sized 260x180; if ItemOffset was (0,0), the workspace content offset
    /// grows by (100,50).
    /// </summary>
    internal void UpdateDimension()
    {
        if (!IsLoaded)
            return;

        // With no items the previous offset and size are kept unchanged.
        if (Items.Count == 0)
            return;

        Rect? baseRect = null;
        foreach (object item in Items)
        {
            if (ItemContainerGenerator.ContainerFromItem(item) is not WorkflowItemContainer container) 
                continue;
            
            var itemControl = container.FindVisualChild<WorkflowItemControl>();
            // Items whose controls have no explicit Width or Height are left out of the box, since
            // NaN would poison the union.
            if (itemControl is null || double.IsNaN(itemControl.Width) || double.IsNaN(itemControl.Height)) 
                continue;
            
            var rect = new Rect(container.X, container.Y, itemControl.Width, itemControl.Height);

            baseRect = baseRect is null ? rect : Rect.Union(baseRect.Value, rect);
        }

        Point itemOffset = ItemOffset;
        // If no item has a usable size, nothing changes and no shift is applied.
        if (baseRect is not { } box) 
            return;
        
        ItemOffset = box.Location;
        ContentWidth = box.Width;
        ContentHeight = box.Height;

        double dx = ItemOffset.X - itemOffset.X;
        double dy = ItemOffset.Y - itemOffset.Y;
        UpdateItemPositions(new Vector(dx, dy));
    }

    /// <summary>
    /// Moves the workspace content offset by the same amount ItemOffset moved, then asks each
    /// container to recompute its position.
    /// </summary>
    private void UpdateItemPositions(Vector shift)
    {
        if (_workspace is null) 
            return;
        
        _workspace.ContentOffsetX += shift.X;
        _workspace.ContentOffsetY += shift.Y;

        foreach (object item in Items)
        {
            if (ItemContainerGenerator.ContainerFromItem(item) is WorkflowItemContainer container)
                container.UpdatePosition();
        }
    }

    public IEnumerable<SelectableWorkflowControl> GetSelectedItems()
    {
        // Includes nested selectable controls, not only the roots, because GetAllItems walks every
        // container's visual tree.
        return GetAllItems().Where(i => i.IsSelected);
    }

    public List<SelectableWorkflowControl> GetAllItems()
    {
        var list = new List<SelectableWorkflowControl>();
        foreach (object item in Items)
        {
            if (ItemContainerGenerator.ContainerFromItem(item) is WorkflowItemContainer container)
                list.AddRange(container.FindVisualChildren<SelectableWorkflowControl>());
        }

        return list;
    }

    /// <summary>
    /// Every selection method below follows the same shape: the view model handles it when present;
    /// otherwise IsSelected is set directly and SelectionChanged reports the removed and added
    /// controls. Each then rebuilds the key bindings.
    /// </summary>
    private void SelectAllRootItems(object sender, ExecutedRoutedEventArgs e)
    {
        if (DataContext is WorkflowEditorViewModel vm)
        {
            vm.SelectAllRootItems();
        }
        else
        {
            var items = GetAllItems();
            items.ForEach(i => { i.IsSelected = true; });
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(Selector.SelectionChangedEvent, Array.Empty<SelectableWorkflowControl>(), items));
        }

        UpdateInputBindings();
    }

    private void Select(SelectableWorkflowControl itemToSelect)
    {
        if (DataContext is WorkflowEditorViewModel vm && itemToSelect.DataContext is IWorkflowItemViewModel item)
        {
            vm.Select(item);
        }
        else
        {
            var itemToSelectList = new List<SelectableWorkflowControl>() { itemToSelect };
            // Captured before the loop clears the flags, so the event can list what was previously
            // selected apart from the new item.
            List<SelectableWorkflowControl> deselectedItems = GetSelectedItems().Except(itemToSelectList).ToList();

            foreach (SelectableWorkflowControl i in GetAllItems())
            {
                i.IsSelected = i == itemToSelect;
            }

            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(Selector.SelectionChangedEvent, deselectedItems, itemToSelectList));
        }

        UpdateInputBindings();
    }

    private void AddToSelection(List<SelectableWorkflowControl> itemsToAdd)
    {
        if (DataContext is WorkflowEditorViewModel vm)
        {
            vm.AddToSelection(itemsToAdd.Select(i => i.DataContext).OfType<IWorkflowItemViewModel>());
        }
        else
        {
            // Skips the event when nothing would change, for an empty list or when every item is
            // already selected; HitTestWorkflowItems relies on this because it calls this for each
            // item on every marquee move.
            if (itemsToAdd.Count == 0 || itemsToAdd.All(i => i.IsSelected))
                return;

            foreach (SelectableWorkflowControl item in itemsToAdd)
            {
                item.IsSelected = true;
            }

            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(Selector.SelectionChangedEvent, Array.Empty<SelectableWorkflowControl>(), itemsToAdd));
        }

        UpdateInputBindings();
    }

    private void RemoveFromSelection(List<SelectableWorkflowControl> itemsToRemove)
    {
        if (DataContext is WorkflowEditorViewModel vm)
        {
            vm.RemoveFromSelection(itemsToRemove.Select(i => i.DataContext).OfType<IWorkflowItemViewModel>());
        }
        else
        {
            // Likewise no event is raised when none of the items is selected, so repeated marquee
            // updates stay silent for items outside the rectangle.
            if (itemsToRemove.Count == 0 || itemsToRemove.All(i => !i.IsSelected))
                return;

            foreach (SelectableWorkflowControl item in itemsToRemove)
            {
                item.IsSelected = false;
            }

            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(Selector.SelectionChangedEvent, itemsToRemove, Array.Empty<SelectableWorkflowControl>()));
        }

        UpdateInputBindings();
    }

    private void Deselect()
    {
        if (DataContext is WorkflowEditorViewModel vm)
        {
            vm.Deselect();
        }
        else
        {
            List<SelectableWorkflowControl> items = GetSelectedItems().ToList();
            GetAllItems().ForEach(i => { i.IsSelected = false; });
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(Selector.SelectionChangedEvent, items, Array.Empty<SelectableWorkflowControl>()));
        }

        UpdateInputBindings();
    }

    /// <summary>
    /// Rebuilds the key bindings from the context menu after each selection change. Menu items that
    /// share a key gesture share one KeyBinding whose ProxyCommand holds all their commands; the
    /// first item with a gesture creates the binding and later ones only add their command. Without
    /// a view model, the existing bindings are left as they are.
    /// </summary>
    private void UpdateInputBindings()
    {
        if (DataContext is WorkflowEditorViewModel vm)
        {
            // Cleared first so commands from the previous selection's menu no longer respond to
            // their shortcuts.
            InputBindings.Clear();
            foreach (MenuItemViewModel menuItem in vm.ContextMenuBuilder?.ContextMenu.AllMenuItems ?? [])
            {
                if (menuItem.KeyGesture is null || menuItem.Command is null) continue;
                KeyBinding? keyBinding = GetKeyBinding(menuItem.KeyGesture);
                ProxyCommand proxyCommand;

                if (keyBinding is not null &&
                    (proxyCommand = keyBinding.Command as ProxyCommand) is not null)
                {
                }
                else
                {
                    proxyCommand = new ProxyCommand();
                    keyBinding = new KeyBinding(proxyCommand, menuItem.KeyGesture);
                    InputBindings.Add(keyBinding);
                }

                proxyCommand.AddCommand(menuItem.Command);
            }
        }
    }

    /// <summary>
    /// Matches on key and modifiers only, so a binding found here is one created earlier in the
    /// same rebuild.
    /// </summary>
    private KeyBinding? GetKeyBinding(KeyGesture gesture)
    {
        foreach (KeyBinding binding in InputBindings.OfType<KeyBinding>())
        {
            if (binding.Gesture is KeyGesture keyGesture && keyGesture.Key == gesture.Key && keyGesture.Modifiers == gesture.Modifiers)
                return binding;
        }

        return null;
    }

    private void ComboBox_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Enter)
            ComboBox_DropDownClosed(sender, e);
    }

    /// <summary>
    /// Parses the combo box text as a percentage, clamps it to the major zoom range and applies it.
    /// Example: "1000%" becomes 10.0 and is clamped to 4.0 with the default levels. Focus returns
    /// to the editor so arrow and WASD keys scroll again.
    /// </summary>
    private void ComboBox_DropDownClosed(object sender, EventArgs e)
    {
        Focus();
        double zoomLevel = PercentageStringToDouble(ComboBox!.Text);
        IEnumerable<double> zoomLevels = MajorZoomLevels.Select(PercentageStringToDouble);
        ZoomLevel = Math.Clamp(zoomLevel, zoomLevels.Min(), zoomLevels.Max());
        _workspace!.ContentScale = ZoomLevel;
    }

    protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
    {
        // With Control held, the wheel zooms around the cursor. With Shift held, it scrolls
        // horizontally, and with no modifier it scrolls vertically. Any other modifier combination
        // does nothing, yet the event is still handled.
        if (Keyboard.Modifiers == ModifierKeys.Control)
        {
            double oldZoomLevel = ZoomLevel;
            ZoomLevel = GetContentScale(e.Delta);
            Point hitTestPoint = e.GetPosition(_workspace);
            _workspace.ZoomViaPoint(hitTestPoint, ZoomLevel);

            // During a marquee selection the anchor in overlay coordinates is rescaled by the zoom
            // ratio, so the marquee keeps starting at the same content point. Example: zooming
            // from 1.0 to 1.1 moves an anchor at (100,40) to (110,44).
            if (_mouseDownOverlayPoint.HasValue)
            {
                double scale = ZoomLevel / oldZoomLevel;
                _mouseDownOverlayPoint = new Point(_mouseDownOverlayPoint.Value.X * scale, _mouseDownOverlayPoint.Value.Y * scale);
                UpdateMarquee();
            }
        }
        else if (Keyboard.Modifiers == ModifierKeys.Shift)
        {
            if (e.Delta > 0)
                _workspace!.MouseWheelLeft();
            else if (e.Delta < 0)
                _workspace!.MouseWheelRight();
        }
        else if (Keyboard.Modifiers == ModifierKeys.None)
        {
            if (e.Delta > 0)
                _workspace!.MouseWheelUp();
            else if (e.Delta < 0)
                _workspace!.MouseWheelDown();
        }

        e.Handled = true;
    }

    /// <summary>
    /// Multiplies the workspace scale by 1.1 per wheel notch in either direction, whatever the
    /// delta's size, clamps it to the major range, then snaps it to a major level when it falls
    /// inside that level's window. Each window runs from 2*level/2.1 to 1.1 times that, so the
    /// level sits at its arithmetic middle. Example: at 0.9, wheel up gives 0.99, which lies in
    /// 100%'s window (0.952, 1.048) and snaps to 1.0.
    /// </summary>
    private double GetContentScale(int delta)
    {
        double zoomIncrementInCurrentZoomLevelFactor = 1.1;
        int clampedDelta = Math.Clamp(delta, -1, 1);
        double deltaScale = Math.Pow(zoomIncrementInCurrentZoomLevelFactor, clampedDelta);
        double scale = _workspace!.ContentScale * deltaScale;
        IEnumerable<double> zoomLevels = MajorZoomLevels.Select(PercentageStringToDouble);
        scale = Math.Clamp(scale, zoomLevels.Min(), zoomLevels.Max());

        foreach (string majorZoomLevel in MajorZoomLevels)
        {
            double majorLevel = PercentageStringToDouble(majorZoomLevel);
            double beginCurrZoomLevel = 2 * majorLevel / (zoomIncrementInCurrentZoomLevelFactor + 1);
            double endCurrZoomLevel = beginCurrZoomLevel * zoomIncrementInCurrentZoomLevelFactor;

            if (scale > beginCurrZoomLevel && scale < endCurrZoomLevel)
                scale = majorLevel;
        }

        return scale;
    }

    /// <summary>
    /// Strips trailing percent signs and spaces and divides by 100, so "50%" gives 0.5; text that
    /// does not parse yields 1.0.
    /// </summary>
    private double PercentageStringToDouble(string percent)
    {
        if (double.TryParse(percent.TrimEnd('%', ' '), out double result))
        {
            return result / 100.0;
        }

        return 1.0;
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        // WASD scrolls only without modifiers, so shortcuts such as Ctrl+A or Ctrl+S reach their
        // command bindings. The arrow keys scroll with any modifiers.
        if (e.Key == Key.A || e.Key == Key.D || e.Key == Key.S || e.Key == Key.W)
        {
            if (Keyboard.Modifiers != ModifierKeys.None)
                return;
        }

        // Keys typed in the zoom combo box are left to the box, so digits and arrows edit the zoom
        // text instead of scrolling.
        if (e.OriginalSource is FrameworkElement element &&
            element.FindAncestor<ComboBox>(true) == ComboBox)
        {
            return;
        }

        switch (e.Key)
        {
            case Key.Left:
            case Key.A:
                _workspace!.MouseWheelLeft();
                e.Handled = true;
                break;
            case Key.Up:
            case Key.W:
                _workspace!.MouseWheelUp();
                e.Handled = true;
                break;
            case Key.Right:
            case Key.D:
                _workspace!.MouseWheelRight();
                e.Handled = true;
                break;
            case Key.Down:
            case Key.S:
                _workspace!.MouseWheelDown();
                e.Handled = true;
                break;
        }
    }

    /// <summary>
    /// Runs on a timer thread, so ScrollOnEdges is queued on the dispatcher, where reading the
    /// mouse and the workspace is allowed.
    /// </summary>
    private void DragTimer_Elapsed(object sender, ElapsedEventArgs e)
    {
        switch (_mouseHandlingMode)
        {
            case MouseHandlingMode.Dragging:
            case MouseHandlingMode.MarqueeSelection:
                Dispatcher.BeginInvoke(new Action(ScrollOnEdges));
                break;
        }
    }

    /// <summary>
    /// Scrolls 50 units toward any edge the cursor is within 30 units of, and can scroll both axes
    /// in one tick. The right and bottom bands are measured inside the scroll bars. Example: with a
    /// workspace 800 wide, a 17-unit vertical scroll bar and the cursor at x = 760, 760 &gt; 753
    /// and the view scrolls right.
    /// </summary>
    private void ScrollOnEdges()
    {
        double edgeDistance = 30;
        double scrollDistance = 50;
        Point position = Mouse.GetPosition(_workspace);

        if (position.X < edgeDistance)
            _workspace!.SetHorizontalOffset(_workspace.HorizontalOffset - scrollDistance);
        else if (position.X > _workspace!.ActualWidth - edgeDistance - SystemParameters.VerticalScrollBarWidth)
            _workspace.SetHorizontalOffset(_workspace.HorizontalOffset + scrollDistance);

        if (position.Y < edgeDistance)
            _workspace!.SetVerticalOffset(_workspace.VerticalOffset - scrollDistance);
        else if (position.Y > _workspace!.ActualHeight - edgeDistance - SystemParameters.HorizontalScrollBarHeight)
            _workspace.SetVerticalOffset(_workspace.VerticalOffset + scrollDistance);
    }

    protected override void OnMouseDown(MouseButtonEventArgs e)
    {
        // Presses on a scroll bar are left to the scroll bar and record no anchors.
        if (e.OriginalSource is FrameworkElement element && element.FindAncestor<ScrollBar>(true) is not null)
            return;

        _mouseDownPoint = e.GetPosition(Content);
        _mouseDownItemOffset = ItemOffset;
        _mouseDownOverlayPoint = e.GetPosition(_workspace.Overlay);

        // Shift or Control toggles: a selected item is deselected at mouse-up unless a drag
        // starts, and an unselected one is added at once. A plain press on an unselected item
        // selects only it. A plain left press on a selected item queues the other selected items
        // for deselection, so a click narrows the selection while a drag moves them all.
        if (e.OriginalSource is FrameworkElement releasedOn && releasedOn.FindAncestor<SelectableWorkflowControl>(true) is { } item)
        {
            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Shift) || Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    if (item.IsSelected)
                        _itemsToDeselectOnMouseUp.Add(item);
                    else
                        AddToSelection([item]);
                }
            }
            else if (!item.IsSelected)
            {
                Select(item);
            }
            else if (e.LeftButton == MouseButtonState.Pressed && item.IsSelected)
            {
                _itemsToDeselectOnMouseUp.AddRange(GetSelectedItems().Where(i => i != item));
            }
        }
        else
        {
            // A press on empty space clears the selection, so a following left drag finds nothing
            // selected and starts a marquee selection.
            Deselect();
        }

        // Only left presses are marked handled; other buttons keep routing.
        e.Handled = e.ChangedButton == MouseButton.Left;
    }

    protected override void OnMouseUp(MouseButtonEventArgs e)
    {
        // Pending deselections apply only when no gesture began; after a marquee or a pan they are
        // discarded, and a drag commits the move instead.
        switch (_mouseHandlingMode)
        {
            case null:
            case MouseHandlingMode.None:
                RemoveFromSelection(_itemsToDeselectOnMouseUp);
                break;
            case MouseHandlingMode.Dragging:
                MoveElements(e.GetPosition(Content));
                break;
        }

        // Every piece of gesture state is reset here, so the next press starts clean whatever mode
        // ran.
        _mouseDownPoint = null;
        _mouseDownItemOffset = null;
        _mouseDownOverlayPoint = null;
        _mouseHandlingMode = null;
        _lastPanPosition = null;
        _draggedItems.Clear();
        _marquee!.Visibility = Visibility.Collapsed;

        if (_dragTimer.Enabled)
            _dragTimer.Stop();

        _workspace!.ReleaseMouseCapture();
        _itemsToDeselectOnMouseUp.Clear();
        e.Handled = e.ChangedButton == MouseButton.Left;
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        // Moves without a recorded press, such as hovering, are ignored.
        if (_mouseDownPoint is null)
            return;

        Point position = e.GetPosition(Content);
        var diff = position - _mouseDownPoint.Value;

        // The mode is fixed once, on the first move beyond the system drag threshold on either
        // axis, and stays until mouse-up.
        if (_mouseHandlingMode is null)
        {
            if (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance || Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)
                InitializeMouseMove();
        }

        switch (_mouseHandlingMode)
        {
            case MouseHandlingMode.Panning:
            {
                if (_lastPanPosition is not null)
                {
                    // The content-space movement is scaled by ContentScale into scroll units and
                    // subtracted, so the content follows the cursor. The first pan move only
                    // records a position.
                    Vector mouseDiff = (position - _lastPanPosition.Value) * _workspace!.ContentScale;
                    _workspace.SetHorizontalOffset(_workspace.HorizontalOffset - mouseDiff.X);
                    _workspace.SetVerticalOffset(_workspace.VerticalOffset - mouseDiff.Y);
                }

                _lastPanPosition = e.GetPosition(Content);
                break;
            }
            case MouseHandlingMode.MarqueeSelection:
            {
                UpdateMarquee();
                break;
            }
            case MouseHandlingMode.Dragging:
            {
                foreach (DragInfo dragInfo in _draggedItems)
                {
                    // New item position equals cursor minus grab offset plus ItemOffset. Example:
                    // pressed at (200,150) on an item at (180,140), so the offset is (20,10); with
                    // the cursor at (260,170) and ItemOffset (0,0), the item moves to (240,160).
                    var mouse = new Point
                    {
                        X = position.X - dragInfo.Offset.X + ItemOffset.X,
                        Y = position.Y - dragInfo.Offset.Y + ItemOffset.Y
                    };
                    if (ItemContainerGenerator.ItemFromContainer(dragInfo.Item) is not IWorkflowItemViewModel workflowItemViewModel) continue;
                    
                    // Positions are written live to the view model during the drag; MoveElements
                    // at mouse-up reports the overall move.
                    workflowItemViewModel.Position = mouse;
                    dragInfo.Item.InvalidateVisual();
                }

                break;
            }
        }

        e.Handled = true;
    }

    /// <summary>
    /// Starts the chosen gesture. Marquee and drag capture the mouse on the workspace, so moves and
    /// the release still arrive when the cursor leaves the editor, and both start edge
    /// auto-scrolling.
    /// </summary>
    private void InitializeMouseMove()
    {
        _mouseHandlingMode = ComputeMouseHandlingMode();

        switch (_mouseHandlingMode)
        {
            case MouseHandlingMode.MarqueeSelection:
                _dragTimer.Start();
                _workspace!.CaptureMouse();
                _marquee!.Visibility = Visibility.Visible;
                break;
            case MouseHandlingMode.Dragging:
            {
                if (_mouseDownPoint == null) 
                    break;
                
                _dragTimer.Start();
                _workspace!.CaptureMouse();
                
                IEnumerable<SelectableWorkflowControl> selectedItems = GetSelectedItems();
                // Edges attached at either end are excluded here; the remaining selected items are
                // mapped to their Root view model's container, and those containers are what move.
                IEnumerable<EdgeControl> edgeControls = selectedItems.OfType<EdgeControl>().Where(tc => (tc.DataContext as IWorkflowItemViewModel)?.Model is IEdge { StartItem: not null } or IEdge { EndItem: not null });
                
                foreach (var child in selectedItems.Except(edgeControls).Select(s => s.DataContext).OfType<IWorkflowItemViewModel>().Select(vm => vm.Root).Select(r => ItemContainerGenerator.ContainerFromItem(r)).OfType<FrameworkElement>())
                {
                    double x = Canvas.GetLeft(child);
                    double y = Canvas.GetTop(child);
                    // The grab offset is the press point minus the container's canvas position.
                    Vector offset = _mouseDownPoint.Value - new Point(x, y);
                    _draggedItems.Add(new DragInfo(child, offset));
                }

                break;
            }
        }
    }

    /// <summary>
    /// Builds old and new positions for each dragged item. The old one uses ItemOffset from the
    /// press and the new one the current ItemOffset, so a rebased content area does not skew the
    /// result. Items that ended where they began, to two decimal places, are left out, and nothing
    /// is raised when none moved.
    /// </summary>
    private void MoveElements(Point mouse)
    {
        if (_mouseDownPoint is null)
            return;

        if (_mouseDownItemOffset is null)
            return;

        var data = new List<ElementsMovedData>();

        foreach (DragInfo dragInfo in _draggedItems)
        {
            var oldMouse = new Point
            {
                X = _mouseDownPoint.Value.X - dragInfo.Offset.X + _mouseDownItemOffset.Value.X,
                Y = _mouseDownPoint.Value.Y - dragInfo.Offset.Y + _mouseDownItemOffset.Value.Y
            };
            var newMouse = new Point
            {
                X = mouse.X - dragInfo.Offset.X + ItemOffset.X,
                Y = mouse.Y - dragInfo.Offset.Y + ItemOffset.Y
            };

            if (!newMouse.Equals2DigitPrecision(oldMouse))
                data.Add(new ElementsMovedData(dragInfo.Item, oldMouse, newMouse));
        }

        if (data.Count > 0)
        {
            ElementsMoved?.Invoke(this, new ElementsMovedEventArgs(data.ToArray()));
            (DataContext as WorkflowEditorViewModel)?.MoveElements(data);
        }
    }

    /// <summary>
    /// The middle button pans regardless of selection. The left button drags when anything is
    /// selected and otherwise draws a marquee. Any other button gives None, so mouse-up just
    /// applies pending deselections.
    /// </summary>
    private MouseHandlingMode ComputeMouseHandlingMode()
    {
        if (Mouse.MiddleButton == MouseButtonState.Pressed)
            return MouseHandlingMode.Panning;

        if (Mouse.LeftButton == MouseButtonState.Pressed)
        {
            if (GetSelectedItems().Any())
                return MouseHandlingMode.Dragging;

            return MouseHandlingMode.MarqueeSelection;
        }

        return MouseHandlingMode.None;
    }

    private void UpdateMarquee()
    {
        if (_mouseDownOverlayPoint is null || _mouseDownPoint is null)
            return;

        Point contentMouse = Mouse.GetPosition(Content);
        Point overlayMouse = Mouse.GetPosition(_workspace!.Overlay);

        // Rect built from two corners normalises itself, so dragging up or left still yields a
        // positive size. The content rectangle drives hit testing and the overlay rectangle places
        // the drawn marquee.
        var contentRect = new Rect(_mouseDownPoint.Value, contentMouse);
        var overlayRect = new Rect(_mouseDownOverlayPoint.Value, overlayMouse);

        Canvas.SetLeft(_marquee, overlayRect.X);
        Canvas.SetTop(_marquee, overlayRect.Y);
        _marquee!.Width = overlayRect.Width;
        _marquee.Height = overlayRect.Height;

        HitTestWorkflowItems(contentRect);
    }

    /// <summary>
    /// Selects each item whose container rectangle intersects the marquee and deselects the rest,
    /// including items selected before the marquee began. Only the first selectable control in each
    /// container is tested.
    /// </summary>
    private void HitTestWorkflowItems(Rect contentRect)
    {
        if (_mouseDownPoint is not null)
        {
            foreach (object item in Items)
            {
                if (ItemContainerGenerator.ContainerFromItem(item) is not FrameworkElement container)
                    continue;

                SelectableWorkflowControl? child = container.FindVisualChild<SelectableWorkflowControl>();

                if (child is null)
                    continue;

                // Uses the container's canvas position and actual size, the same content
                // coordinates as the marquee rectangle.
                var childRect = new Rect(Canvas.GetLeft(container), Canvas.GetTop(container), container.ActualWidth, container.ActualHeight);

                if (contentRect.IntersectsWith(childRect))
                    AddToSelection(new List<SelectableWorkflowControl> { child });
                else
                    RemoveFromSelection([child]);
            }
        }
    }

    private void Undo(object sender, ExecutedRoutedEventArgs e)
    {
        if (DataContext is WorkflowEditorViewModel vm)
            vm.Workflow?.UndoManager.Undo();
    }

    private void CanUndo(object sender, CanExecuteRoutedEventArgs e)
    {
        if (DataContext is WorkflowEditorViewModel vm)
            e.CanExecute = vm.Workflow?.UndoManager.CanUndo ?? false;
    }

    private void Redo(object sender, ExecutedRoutedEventArgs e)
    {
        if (DataContext is WorkflowEditorViewModel vm)
            vm.Workflow?.UndoManager.Redo();
    }

    private void CanRedo(object sender, CanExecuteRoutedEventArgs e)
    {
        if (DataContext is WorkflowEditorViewModel vm)
            e.CanExecute = vm.Workflow?.UndoManager.CanRedo ?? false;
    }

    private void CanCopy(object sender, CanExecuteRoutedEventArgs e)
    {
        if (DataContext is WorkflowEditorViewModel vm)
            e.CanExecute = vm.CanCopy();
    }

    private void Copy(object sender, ExecutedRoutedEventArgs e)
    {
        if (DataContext is WorkflowEditorViewModel vm)
            vm.Copy();
    }

    private void CanCut(object sender, CanExecuteRoutedEventArgs e)
    {
        if (DataContext is WorkflowEditorViewModel vm)
            e.CanExecute = vm.CanCut();
    }

    private void Cut(object sender, ExecutedRoutedEventArgs e)
    {
        if (DataContext is WorkflowEditorViewModel vm)
            vm.Cut();
    }

    private void CanPaste(object sender, CanExecuteRoutedEventArgs e)
    {
        if (DataContext is WorkflowEditorViewModel vm)
            e.CanExecute = vm.CanPaste();
    }

    private void Paste(object sender, ExecutedRoutedEventArgs e)
    {
        if (DataContext is WorkflowEditorViewModel vm)
        {
            Point position = GetMouseOrViewPortCenter(e);
            vm.Paste(position);
        }
    }

    /// <summary>
    /// A position saved when the context menu opened wins. Otherwise the mouse position is used
    /// when the pointer is over the editor or the parameter is true, else the viewport centre.
    /// ItemOffset is then added to give an item position.
    /// </summary>
    public Point GetMouseOrViewPortCenter(ExecutedRoutedEventArgs e)
    {
        bool fromMouse = IsMouseOver || e.Parameter is true;
        Point position = _contextMenuPosition ?? (fromMouse ? Mouse.GetPosition(Content) : GetViewPortCenter());
        return new Point { X = position.X + ItemOffset.X, Y = position.Y + ItemOffset.Y };
    }

    private void WorkflowEditor_ContextMenuOpening(object sender, ContextMenuEventArgs e)
    {
        // Recorded when the menu opens, because the pointer will be over the menu when a paste
        // command runs.
        _contextMenuPosition = Mouse.GetPosition(Content);
    }

    private void WorkflowEditor_ContextMenuClosing(object sender, ContextMenuEventArgs e)
    {
        _contextMenuPosition = null;
    }
}
