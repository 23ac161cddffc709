// Stand-in for AvalonDock (not served here): only the members solroFen Studio calls.
using System.Linq;
using System.Windows.Controls;

namespace AvalonDock.Layout;

/// <summary>
/// A tool window: docked in an anchorable pane, floating, auto-hidden on a side, or hidden.
/// </summary>
public class LayoutAnchorable : LayoutContent
{
    public bool CanHide { get; set; } = true;

    public bool CanAutoHide { get; set; } = true;

    public bool CanDockAsTabbedDocument { get; set; } = true;

    public double AutoHideWidth { get; set; }

    public double AutoHideHeight { get; set; }

    public double AutoHideMinWidth { get; set; } = 100.0;

    public double AutoHideMinHeight { get; set; } = 100.0;

    /// <summary>
    /// False while hidden (held in <see cref="LayoutRoot.Hidden"/>) or outside any layout. Setting
    /// it shows or hides the anchorable.
    /// </summary>
    public bool IsVisible
    {
        get => Parent != null && Parent is not LayoutRoot;
        set
        {
            if (value)
            {
                Show();
            }
            else
            {
                Hide(true);
            }
        }
    }

    /// <summary>
    /// Moves this anchorable to the hidden list, remembering its pane. <paramref name="cancelable"/>
    /// has no effect here: nothing can cancel the hiding.
    /// </summary>
    public void Hide(bool cancelable)
    {
        var root = Root;
        if (root == null || !IsVisible)
        {
            return;
        }

        IsActive = false;
        IsSelected = false;
        RememberContainer();
        root.Hidden.Add(this);
        root.CollectGarbage();
    }

    /// <summary>
    /// Auto-hides this anchorable's pane on the nearest side, or, when auto-hidden, puts the group
    /// back into the pane it came from.
    /// </summary>
    public void ToggleAutoHide()
    {
        var root = Root;
        if (root == null)
        {
            return;
        }

        if (Parent is LayoutAnchorGroup group)
        {
            var pane = group.PreviousContainer as LayoutAnchorablePane;
            if (pane == null || !IsDockedIn(root, pane))
            {
                pane = new LayoutAnchorablePane();
                (root.RootPanel ??= new LayoutPanel()).Children.Add(pane);
            }

            foreach (var anchorable in group.Children.ToList())
            {
                pane.Children.Add(anchorable);
            }

            root.CollectGarbage();
            return;
        }

        if (Parent is not LayoutAnchorablePane parentPane || IsFloating)
        {
            return;
        }

        var side = NearestSide(root, parentPane);
        var anchorGroup = new LayoutAnchorGroup { PreviousContainer = parentPane };
        foreach (var anchorable in parentPane.Children.ToList())
        {
            anchorGroup.Children.Add(anchorable);
        }

        side.Children.Add(anchorGroup);
        root.CollectGarbage();
    }

    /// <summary>
    /// Brings a hidden anchorable back to the pane it was hidden from, or to the first docked
    /// anchorable pane.
    /// </summary>
    private void Show()
    {
        var root = Root;
        if (root == null || IsVisible)
        {
            return;
        }

        var target = PreviousContainer is ILayoutGroup previous and (LayoutAnchorablePane or LayoutDocumentPane) && IsDockedIn(root, previous)
            ? previous
            : FindOrCreateDockedPane<LayoutAnchorablePane>(root);
        MoveInto(root, target, ReferenceEquals(target, PreviousContainer) ? PreviousContainerIndex : -1);
    }

    internal override ILayoutGroup DockTarget(LayoutRoot root)
    {
        if (!IsVisible)
        {
            Show();
            return null;
        }

        if (!IsFloating && Parent is LayoutAnchorablePane)
        {
            return null;
        }

        if (Parent is LayoutAnchorGroup)
        {
            ToggleAutoHide();
            return null;
        }

        return PreviousContainer is LayoutAnchorablePane pane && IsDockedIn(root, pane)
            ? pane
            : FindOrCreateDockedPane<LayoutAnchorablePane>(root);
    }

    /// <summary>
    /// The side next to the top-level part of the root panel that holds <paramref name="pane"/>:
    /// left or right for a horizontal root panel, top or bottom for a vertical one.
    /// </summary>
    private static LayoutAnchorSide NearestSide(LayoutRoot root, LayoutAnchorablePane pane)
    {
        var rootPanel = root.RootPanel;
        var index = -1;
        var count = 0;
        if (rootPanel != null)
        {
            var children = rootPanel.Children.ToList();
            count = children.Count;
            index = children.FindIndex(c => ReferenceEquals(c, pane) || c.Descendents().Contains(pane));
        }

        var first = index >= 0 && index < count / 2.0;
        var horizontal = rootPanel == null || rootPanel.Orientation == Orientation.Horizontal;
        if (horizontal)
        {
            return first ? (root.LeftSide ??= new LayoutAnchorSide()) : (root.RightSide ??= new LayoutAnchorSide());
        }

        return first ? (root.TopSide ??= new LayoutAnchorSide()) : (root.BottomSide ??= new LayoutAnchorSide());
    }
}
