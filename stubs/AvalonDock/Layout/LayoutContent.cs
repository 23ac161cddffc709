// Stand-in for AvalonDock (not served here): only the members solroFen Studio calls.
using System;
using System.Linq;

namespace AvalonDock.Layout;

/// <summary>
/// Base of tool windows (<see cref="LayoutAnchorable"/>) and documents (<see cref="LayoutDocument"/>):
/// the hosted content and its state in the layout.
/// </summary>
public abstract class LayoutContent : LayoutElement
{
    private ILayoutContainer _previousContainer;
    private bool _isLastFocusedDocument;
    private bool _isActive;

    public object Content { get; set; }

    public string ContentId { get; set; }

    public string Title { get; set; }

    public bool IsSelected { get; set; }

    public bool IsActive
    {
        get => _isActive;
        set
        {
            if (_isActive == value)
            {
                return;
            }

            _isActive = value;
            var root = Root;
            if (value)
            {
                IsSelected = true;
                LastActivationTimeStamp = DateTime.Now;
                root?.SetActiveContent(this);
            }
            else if (root != null && ReferenceEquals(root.ActiveContent, this))
            {
                root.SetActiveContent(null);
            }
        }
    }

    public bool IsFloating => IsInFloatingWindow;

    public bool IsLastFocusedDocument => _isLastFocusedDocument;

    public bool IsMaximized { get; set; }

    public bool CanClose { get; set; } = true;

    public bool CanFloat { get; set; } = true;

    public DateTime? LastActivationTimeStamp { get; set; }

    public double FloatingLeft { get; set; }

    public double FloatingTop { get; set; }

    public double FloatingWidth { get; set; }

    public double FloatingHeight { get; set; }

    /// <summary>
    /// Position in <see cref="PreviousContainer"/> to return to; -1 for none.
    /// </summary>
    public int PreviousContainerIndex { get; set; } = -1;

    /// <summary>
    /// The pane this content left when it floated, was hidden or auto-hidden.
    /// </summary>
    internal ILayoutContainer PreviousContainer
    {
        get => _previousContainer;
        set => _previousContainer = value;
    }

    /// <summary>
    /// Moves this content into a new floating window.
    /// </summary>
    public void Float()
    {
        FloatIntoNewWindow();
    }

    /// <summary>
    /// Moves floating content (or an anchorable shown as a document) back to the pane it came from,
    /// or to the first docked pane of its kind.
    /// </summary>
    public void Dock()
    {
        var root = Root;
        if (root == null)
        {
            return;
        }

        var target = DockTarget(root);
        if (target == null)
        {
            return;
        }

        var index = ReferenceEquals(target, _previousContainer) ? PreviousContainerIndex : 0;
        MoveInto(root, target, index);
    }

    /// <summary>
    /// Moves this content into the document area, next to the last focused document.
    /// </summary>
    public void DockAsDocument()
    {
        var root = Root;
        if (root == null || Parent is LayoutDocumentPane { IsInFloatingWindow: false })
        {
            return;
        }

        RememberContainer();
        var pane = root.LastFocusedDocument?.Parent as LayoutDocumentPane;
        if (pane == null || pane.IsInFloatingWindow)
        {
            pane = FindOrCreateDockedPane<LayoutDocumentPane>(root);
        }

        pane.Children.Add(this);
        root.CollectGarbage();
    }

    /// <summary>
    /// The new floating window, already added to the layout, or null when this content is not part
    /// of a layout or floats already.
    /// </summary>
    internal LayoutFloatingWindow FloatIntoNewWindow()
    {
        var root = Root;
        if (root == null || IsFloating)
        {
            return null;
        }

        RememberContainer();
        LayoutFloatingWindow floatingWindow;
        if (this is LayoutAnchorable anchorable)
        {
            var pane = new LayoutAnchorablePane();
            pane.Children.Add(anchorable);
            var group = new LayoutAnchorablePaneGroup();
            group.Children.Add(pane);
            floatingWindow = new LayoutAnchorableFloatingWindow { RootPanel = group };
        }
        else
        {
            var pane = new LayoutDocumentPane();
            pane.Children.Add(this);
            var group = new LayoutDocumentPaneGroup();
            group.Children.Add(pane);
            floatingWindow = new LayoutDocumentFloatingWindow { RootPanel = group };
        }

        root.FloatingWindows.Add(floatingWindow);
        root.CollectGarbage();
        return floatingWindow;
    }

    /// <summary>
    /// Notes the current pane and position, so that <see cref="Dock"/> can return here.
    /// </summary>
    internal void RememberContainer()
    {
        if (Parent is LayoutElement and ILayoutGroup group and not LayoutRoot and not LayoutAnchorGroup)
        {
            _previousContainer = group;
            PreviousContainerIndex = group.Children.ToList().IndexOf(this);
        }
    }

    internal void SetLastFocused(bool value) => _isLastFocusedDocument = value;

    /// <summary>
    /// Where <see cref="Dock"/> puts this content; null when it is docked already.
    /// </summary>
    internal abstract ILayoutGroup DockTarget(LayoutRoot root);

    /// <summary>
    /// Inserts this content into <paramref name="target"/> at <paramref name="index"/> (clamped),
    /// clears the remembered container and removes what is left empty.
    /// </summary>
    internal void MoveInto(LayoutRoot root, ILayoutGroup target, int index)
    {
        var count = target.Children.Count();
        _previousContainer = null;
        PreviousContainerIndex = -1;
        target.InsertChildAt(index < 0 || index > count ? count : index, this);
        root.CollectGarbage();
    }

    /// <summary>
    /// True when <paramref name="container"/> is still part of <paramref name="root"/> and not inside a
    /// floating window.
    /// </summary>
    internal static bool IsDockedIn(LayoutRoot root, ILayoutContainer container)
    {
        return container is LayoutElement element && ReferenceEquals(element.Root, root) && !element.IsInFloatingWindow;
    }

    /// <summary>
    /// The first docked pane of type <typeparamref name="TPane"/>, or a new one added to the root
    /// panel.
    /// </summary>
    internal static TPane FindOrCreateDockedPane<TPane>(LayoutRoot root)
        where TPane : LayoutElement, ILayoutPanelElement, new()
    {
        var pane = root.Descendents().OfType<TPane>().FirstOrDefault(p => !p.IsInFloatingWindow);
        if (pane != null)
        {
            return pane;
        }

        pane = new TPane();
        if (root.RootPanel == null)
        {
            root.RootPanel = new LayoutPanel();
        }

        root.RootPanel.Children.Add(pane);
        return pane;
    }
}

public class LayoutDocument : LayoutContent
{
    public string Description { get; set; }

    public bool CanMove { get; set; } = true;

    internal override ILayoutGroup DockTarget(LayoutRoot root)
    {
        if (!IsFloating)
        {
            return null;
        }

        return PreviousContainer is LayoutDocumentPane pane && IsDockedIn(root, pane)
            ? pane
            : FindOrCreateDockedPane<LayoutDocumentPane>(root);
    }
}
