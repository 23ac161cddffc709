/*
 * Pane record holding an ordered, initially empty list of anchorables.
 */
namespace solroFen.Studio.Core.Docking.Layout;

public class AnchorablePane : PaneBase
{
    public List<Anchorable> Anchorables { get; } = [];
}
