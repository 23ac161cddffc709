/*
 * Source details for a slot; Type is "default" unless the JSON sets another value.
 */
namespace solroFen.Studio.Mobile.Json;

public class SlotSource
{
    public string? Name { get; set; }
    public string? In { get; set; }
    public string? Out { get; set; }
    public string? Attribute { get; set; }
    public string Type { get; set; } = "default";
}
