// Stand-in for AvalonDock (not served here): only the members solroFen Studio calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace AvalonDock.Layout;

/// <summary>
/// The whole layout: the docked root panel, the four auto-hide sides, the floating windows and the
/// hidden anchorables.
/// </summary>
public class LayoutRoot : LayoutElement, ILayoutContainer
{
    private readonly LayoutElementCollection<LayoutFloatingWindow> _floatingWindows;
    private readonly LayoutElementCollection<LayoutAnchorable> _hidden;
    private LayoutPanel _rootPanel;
    private LayoutAnchorSide _leftSide;
    private LayoutAnchorSide _topSide;
    private LayoutAnchorSide _rightSide;
    private LayoutAnchorSide _bottomSide;
    private LayoutContent _activeContent;

    public LayoutRoot()
    {
        _floatingWindows = new LayoutElementCollection<LayoutFloatingWindow>(this);
        _hidden = new LayoutElementCollection<LayoutAnchorable>(this);
        LeftSide = new LayoutAnchorSide();
        TopSide = new LayoutAnchorSide();
        RightSide = new LayoutAnchorSide();
        BottomSide = new LayoutAnchorSide();
        var rootPanel = new LayoutPanel();
        rootPanel.Children.Add(new LayoutDocumentPane());
        RootPanel = rootPanel;
    }

    public LayoutPanel RootPanel
    {
        get => _rootPanel;
        set => SetChild(ref _rootPanel, value);
    }

    public LayoutAnchorSide LeftSide
    {
        get => _leftSide;
        set => SetChild(ref _leftSide, value);
    }

    public LayoutAnchorSide TopSide
    {
        get => _topSide;
        set => SetChild(ref _topSide, value);
    }

    public LayoutAnchorSide RightSide
    {
        get => _rightSide;
        set => SetChild(ref _rightSide, value);
    }

    public LayoutAnchorSide BottomSide
    {
        get => _bottomSide;
        set => SetChild(ref _bottomSide, value);
    }

    public ObservableCollection<LayoutFloatingWindow> FloatingWindows => _floatingWindows;

    public ObservableCollection<LayoutAnchorable> Hidden => _hidden;

    /// <summary>
    /// The content that was last active inside a document pane.
    /// </summary>
    public LayoutContent LastFocusedDocument => this.Descendents().OfType<LayoutContent>().FirstOrDefault(c => c.IsLastFocusedDocument);

    public IEnumerable<ILayoutElement> Children
    {
        get
        {
            if (_rootPanel != null)
            {
                yield return _rootPanel;
            }

            foreach (var side in new[] { _leftSide, _topSide, _rightSide, _bottomSide })
            {
                if (side != null)
                {
                    yield return side;
                }
            }

            foreach (var floatingWindow in _floatingWindows)
            {
                yield return floatingWindow;
            }

            foreach (var anchorable in _hidden)
            {
                yield return anchorable;
            }
        }
    }

    /// <summary>
    /// Internal and read-only in this stub, unlike AvalonDock, where LayoutRoot.ActiveContent is
    /// public and can be set; here content becomes active only through LayoutContent.IsActive,
    /// which calls SetActiveContent. The ActiveContentChanged event below is internal as well,
    /// where AvalonDock's is public.
    /// </summary>
    internal LayoutContent ActiveContent => _activeContent;

    /// <summary>
    /// Raised when another content (or none) becomes the active one.
    /// </summary>
    internal event EventHandler ActiveContentChanged;

    /// <summary>
    /// Removes what is left empty: panes and groups without children (a pane that some content
    /// will return to stays, and so does the last docked document pane), and floating windows
    /// that hold no content any more.
    /// </summary>
    public void CollectGarbage()
    {
        bool removed;
        do
        {
            removed = false;
            var elements = this.Descendents().OfType<LayoutElement>().ToList();
            foreach (var element in elements)
            {
                if (element.Parent is not LayoutElement parent || !IsGarbage(element, elements))
                {
                    continue;
                }

                parent.RemoveChild(element);
                removed = true;
            }

            foreach (var floatingWindow in _floatingWindows.ToList())
            {
                if (!floatingWindow.Descendents().OfType<LayoutContent>().Any())
                {
                    _floatingWindows.Remove(floatingWindow);
                    removed = true;
                }
            }
        }
        while (removed);
    }

    private bool IsGarbage(LayoutElement element, List<LayoutElement> elements)
    {
        switch (element)
        {
            case LayoutAnchorGroup group:
                return group.Children.Count == 0;
            case LayoutAnchorablePane pane:
                return pane.Children.Count == 0 && !IsPreviousContainer(pane, elements);
            case LayoutDocumentPane pane:
                if (pane.Children.Count > 0 || IsPreviousContainer(pane, elements))
                {
                    return false;
                }

                // The main document area keeps at least one docked pane.
                return pane.IsInFloatingWindow
                       || elements.OfType<LayoutDocumentPane>().Any(p => !ReferenceEquals(p, pane) && p.Parent != null && !p.IsInFloatingWindow);
            case LayoutAnchorablePaneGroup group:
                return group.Children.Count == 0;
            case LayoutDocumentPaneGroup group:
                return group.Children.Count == 0 && group.IsInFloatingWindow;
            case LayoutPanel panel:
                return panel.Children.Count == 0 && !ReferenceEquals(panel, _rootPanel);
            default:
                return false;
        }
    }

    private static bool IsPreviousContainer(ILayoutContainer container, List<LayoutElement> elements)
    {
        return elements.Any(e => e is LayoutContent content && ReferenceEquals(content.PreviousContainer, container)
                                 || e is LayoutAnchorGroup group && ReferenceEquals(group.PreviousContainer, container));
    }

    /// <summary>
    /// Makes <paramref name="content"/> the active content (null: none), deactivating the one
    /// before; content inside a document pane also becomes the last focused document.
    /// </summary>
    internal void SetActiveContent(LayoutContent content)
    {
        if (ReferenceEquals(_activeContent, content))
        {
            return;
        }

        var previous = _activeContent;
        _activeContent = content;
        if (previous != null)
        {
            previous.IsActive = false;
        }

        if (content?.Parent is LayoutDocumentPane)
        {
            foreach (var other in this.Descendents().OfType<LayoutContent>())
            {
                other.SetLastFocused(ReferenceEquals(other, content));
            }
        }

        ActiveContentChanged?.Invoke(this, EventArgs.Empty);
    }

    internal override void RemoveChild(LayoutElement child)
    {
        switch (child)
        {
            case LayoutPanel panel when ReferenceEquals(panel, _rootPanel):
                RootPanel = null;
                break;
            case LayoutAnchorSide side:
                if (ReferenceEquals(side, _leftSide)) LeftSide = null;
                if (ReferenceEquals(side, _topSide)) TopSide = null;
                if (ReferenceEquals(side, _rightSide)) RightSide = null;
                if (ReferenceEquals(side, _bottomSide)) BottomSide = null;
                break;
            case LayoutFloatingWindow floatingWindow:
                _floatingWindows.Remove(floatingWindow);
                break;
            case LayoutAnchorable anchorable:
                _hidden.Remove(anchorable);
                break;
        }
    }

    private void SetChild<T>(ref T field, T value)
        where T : LayoutElement
    {
        if (ReferenceEquals(field, value))
        {
            return;
        }

        if (field != null)
        {
            Release(this, field);
        }

        if (value != null)
        {
            Adopt(this, value);
        }

        field = value;
    }
}
