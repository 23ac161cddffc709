// Stand-in for gong-wpf-dragdrop (not served here): only the members solroFen Studio calls.
using System;
using System.Windows;
using System.Windows.Documents;

namespace GongSolutions.Wpf.DragDrop;

/// <summary>
/// The adorners a handler can ask for: a line between items or a frame around one.
/// </summary>
public static class DropTargetAdorners
{
    public static Type Highlight => typeof(DropTargetHighlightAdorner);

    public static Type Insert => typeof(DropTargetInsertionAdorner);
}

public abstract class DropTargetAdorner : Adorner
{
    protected DropTargetAdorner(UIElement adornedElement)
        : base(adornedElement)
    {
    }
}

/// <summary>
/// Marks dropping onto the target item. This stand-in draws nothing.
/// </summary>
public class DropTargetHighlightAdorner : DropTargetAdorner
{
    public DropTargetHighlightAdorner(UIElement adornedElement)
        : base(adornedElement)
    {
    }
}

/// <summary>
/// Marks dropping between items. This stand-in draws nothing.
/// </summary>
public class DropTargetInsertionAdorner : DropTargetAdorner
{
    public DropTargetInsertionAdorner(UIElement adornedElement)
        : base(adornedElement)
    {
    }
}
