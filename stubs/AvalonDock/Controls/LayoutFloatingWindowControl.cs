// Stand-in for AvalonDock (not served here): only the members solroFen Studio calls.
using System.Windows;
using AvalonDock.Layout;

namespace AvalonDock.Controls;

/// <summary>
/// The window that shows a floating part of the layout. This stand-in has no template: the window
/// opens empty.
/// </summary>
public abstract class LayoutFloatingWindowControl : Window
{
    protected LayoutFloatingWindowControl(ILayoutElement model)
    {
        Model = model;
    }

    public ILayoutElement Model { get; }
}

public class LayoutAnchorableFloatingWindowControl : LayoutFloatingWindowControl
{
    public LayoutAnchorableFloatingWindowControl(LayoutAnchorableFloatingWindow model)
        : base(model)
    {
    }
}

public class LayoutDocumentFloatingWindowControl : LayoutFloatingWindowControl
{
    public LayoutDocumentFloatingWindowControl(LayoutDocumentFloatingWindow model)
        : base(model)
    {
    }
}
