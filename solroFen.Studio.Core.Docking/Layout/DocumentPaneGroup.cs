/*
 * Panel record holding an ordered list of child panes of any kind.
 */
namespace solroFen.Studio.Core.Docking.Layout;

public class DocumentPaneGroup : PanelBase
{
    public List<PaneBase> Children { get; } = [];
}
