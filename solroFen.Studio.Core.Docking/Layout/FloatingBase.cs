using System.Windows;

namespace solroFen.Studio.Core.Docking.Layout;

/// <summary>
/// Base for every saved item that may float, with its position as a Rect.
/// </summary>
public abstract class FloatingBase
{
    /// <summary>The document/window id, so it can be matched to the actual pane elements</summary>
    public string? Id { get; set; }

    /// <summary>The position and size of this document, if it is a floating window</summary>
    public Rect FloatingPosition { get; set; }
}
