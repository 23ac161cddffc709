/*
 * Dock side record with an id and its list of anchorable groups.
 */
namespace solroFen.Studio.Core.Docking.Layout;

public class AnchorableSide
{
    public string? Id { get; set; }
    public List<AnchorableGroup> Groups { get; } = [];
}
