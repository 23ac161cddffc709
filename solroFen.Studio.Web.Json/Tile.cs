/*
 * A tile with a name, icon, color and width. Its cockpit action starts empty, not null.
 */
namespace solroFen.Studio.Web.Json;

public class Tile : ExtensibleEntity
{
    public string? Name { get; set; }
    public string? Icon { get; set; }
    public string? Color { get; set; }
    public string? Width { get; set; }
    public CockpitAction Action { get; set; } = new();
}
