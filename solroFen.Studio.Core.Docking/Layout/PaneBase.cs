/*
 * Abstract layout record for a pane's docked width, height, minimum size and maximized state.
 */
using System.Windows;

namespace solroFen.Studio.Core.Docking.Layout;

public abstract class PaneBase : FloatingBase
{
    public GridLength DockWidth { get; set; }

    public GridLength DockHeight { get; set; }

    public Size DockMinSize { get; set; }

    public bool IsMaximized { get; set; }
}
