// Stand-in for AvalonDock (not served here): only the members solroFen Studio calls.
using System.Collections.Generic;

namespace AvalonDock.Layout;

public class LayoutPanel : LayoutOrientableGroup<ILayoutPanelElement>, ILayoutPanelElement
{
}

public class LayoutAnchorablePaneGroup : LayoutOrientableGroup<ILayoutAnchorablePane>, ILayoutAnchorablePane
{
}

public class LayoutDocumentPaneGroup : LayoutOrientableGroup<ILayoutDocumentPane>, ILayoutDocumentPane
{
}

public class LayoutAnchorablePane : LayoutPositionableGroup<LayoutAnchorable>, ILayoutAnchorablePane, ILayoutPane
{
}

public class LayoutDocumentPane : LayoutPositionableGroup<LayoutContent>, ILayoutDocumentPane, ILayoutPane
{
    public bool ShowHeader { get; set; } = true;
}

/// <summary>
/// One edge of the layout; its groups hold the auto-hidden anchorables.
/// </summary>
public class LayoutAnchorSide : LayoutGroup<LayoutAnchorGroup>
{
}

/// <summary>
/// Anchorables auto-hidden together, with the pane they came from.
/// </summary>
public class LayoutAnchorGroup : LayoutGroup<LayoutAnchorable>
{
    private ILayoutContainer _previousContainer;

    internal ILayoutContainer PreviousContainer
    {
        get => _previousContainer;
        set => _previousContainer = value;
    }
}

public abstract class LayoutFloatingWindow : LayoutElement, ILayoutContainer
{
    public abstract IEnumerable<ILayoutElement> Children { get; }
}

/// <summary>
/// Base of the two floating windows: one root group of type <typeparamref name="TPanel"/>.
/// </summary>
public abstract class LayoutFloatingWindow<TPanel> : LayoutFloatingWindow
    where TPanel : LayoutElement
{
    private TPanel _rootPanel;

    public TPanel RootPanel
    {
        get => _rootPanel;
        set
        {
            if (ReferenceEquals(_rootPanel, value))
            {
                return;
            }

            if (_rootPanel != null)
            {
                Release(this, _rootPanel);
            }

            if (value != null)
            {
                Adopt(this, value);
            }

            _rootPanel = value;
        }
    }

    public override IEnumerable<ILayoutElement> Children
    {
        get
        {
            if (_rootPanel != null)
            {
                yield return _rootPanel;
            }
        }
    }

    internal override void RemoveChild(LayoutElement child)
    {
        if (ReferenceEquals(child, _rootPanel))
        {
            RootPanel = null;
        }
    }
}

public class LayoutAnchorableFloatingWindow : LayoutFloatingWindow<LayoutAnchorablePaneGroup>
{
}

public class LayoutDocumentFloatingWindow : LayoutFloatingWindow<LayoutDocumentPaneGroup>
{
}
