namespace solroFen.Studio.Core.Docking.Layout;

/// <summary>Contains anchorable panes that are not hidden</summary>
public class AnchorablePaneGroup : PanelBase
{
    /// <summary>
    /// Typed as PaneBase, so anchorable and document panes can be mixed.
    /// </summary>
    public List<PaneBase> Children { get; } = [];
}
