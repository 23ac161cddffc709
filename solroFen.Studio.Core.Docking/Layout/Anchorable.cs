/*
 * Anchorable layout record adding hide, auto-hide and tabbed-docking flags and auto-hide sizes to
 * ContentBase data.
 */
using System.Windows;

namespace solroFen.Studio.Core.Docking.Layout;

public class Anchorable : ContentBase
{
    public bool CanHide { get; set; }
    public bool CanAutoHide { get; set; }
    public bool CanDockAsTabbedDocument { get; set; }
    public Size AutoHideSize { get; set; }
    public Size AutoHideMinSize { get; set; }
}
