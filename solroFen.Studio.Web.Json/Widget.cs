namespace solroFen.Studio.Web.Json;

/// <summary>
/// Exactly one of the two is set.
/// </summary>
public class Widget
{
    public TileGroup? TileGroup { get; set; }
    public Chart? Chart { get; set; }
}
