namespace solroFen.Studio.Core.Docking.Layout;

public class DocumentPane : PaneBase
{
    /// <summary>
    /// Typed as ContentBase, so the pane can hold documents and anchorables alike.
    /// </summary>
    public bool ShowHeader { get; set; }

    /// <summary>All content elements in this pane</summary>
    public List<ContentBase> Children { get; } = [];
}
