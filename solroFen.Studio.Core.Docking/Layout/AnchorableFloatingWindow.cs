/*
 * Floating window record whose optional root holds an anchorable pane group.
 */
namespace solroFen.Studio.Core.Docking.Layout;

public class AnchorableFloatingWindow : FloatingWindow
{
    public AnchorablePaneGroup? RootPaneGroup { get; set; }
}
