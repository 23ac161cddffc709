/*
 * Wraps a grid that starts as an empty grid rather than null.
 */
namespace solroFen.Studio.Mobile.Json;

public class Layout
{
    public LayoutGrid Grid { get; set; } = new LayoutGrid();
}
