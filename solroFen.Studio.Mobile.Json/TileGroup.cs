/*
 * View of activator tiles, optionally arranged on a grid layout.
 */
namespace solroFen.Studio.Mobile.Json;

public class TileGroup : View
{
    public Layout? Layout { get; set; }
    public List<Activator> Activators { get; set; } = new List<Activator>();
}
