/*
 * Abstract base of the view types: a required type string, optional title and menu categories, and
 * input and output slots under in and out.
 */
using Newtonsoft.Json;

namespace solroFen.Studio.Mobile.Json;

public abstract class View : ExtensibleEntity
{
    public required string Type { get; set; }
    public string? Title { get; set; }
    public Dictionary<string, MenuCategory>? Menu { get; set; } = null;
    [JsonProperty("in")] public List<Slot> InSlots { get; set; } = new();

    [JsonProperty("out")] public List<Slot> OutSlots { get; set; } = new();
}
