/*
 * Concrete panel record whose Children list can hold panes, including nested panels.
 */
namespace solroFen.Studio.Core.Docking.Layout;

public class Panel : PanelBase
{
    public System.Collections.Generic.List<PaneBase> Children { get; } = new();
}
