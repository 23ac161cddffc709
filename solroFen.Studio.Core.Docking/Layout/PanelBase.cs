/*
 * Abstract pane that adds a WPF Orientation, horizontal or vertical, to panel layout records.
 */
using System.Windows.Controls;

namespace solroFen.Studio.Core.Docking.Layout;

public abstract class PanelBase : PaneBase
{
    public Orientation Orientation { get; set; }
}
