namespace solroFen.Studio.Core.Docking.Layout;

/// <summary>
/// Tool window part of the saved layout. Floating accepts any FloatingWindow, unlike the
/// document-only list in Documents.
/// </summary>
public class Anchorables
{
    public Panel? RootPanel { get; set; }

    /// <summary>Top dock</summary>
    public AnchorableSide? Top { get; set; }

    /// <summary>Right dock</summary>
    public AnchorableSide? Right { get; set; }

    /// <summary>Bottom dock</summary>
    public AnchorableSide? Bottom { get; set; }

    /// <summary>Left dock</summary>
    public AnchorableSide? Left { get; set; }

    /// <summary>All of the hidden anchorables</summary>
    public List<Anchorable> Hidden { get; } = [];

    public List<FloatingWindow> Floating { get; } = [];
}
