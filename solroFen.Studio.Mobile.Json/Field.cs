/*
 * One form field bound to an attribute, with optional style and activators, read-only and required
 * flags, a control type and output slots.
 */
using Newtonsoft.Json;

namespace solroFen.Studio.Mobile.Json;

public class Field : ExtensibleEntity
{
    public int Id { get; set; }
    public string? Attribute { get; set; }
    public Style? Style { get; set; } = null;
    /// <summary>
    /// Starts as null, not empty, and stays null when the JSON omits it, so check before iterating.
    /// </summary>
    [JsonProperty("activator")]
    public List<Activator>? Activators { get; set; } = null;
    public string? ChangedActivator { get; set; }
    public string? DynamicActivator { get; set; }
    [JsonProperty("readonly")]
    public bool IsReadOnly { get; set; } = false;
    [JsonProperty("required")]
    public bool IsRequired { get; set; } = false;
    public string? ControlType { get; set; }
    [JsonProperty("out")] public List<Slot> OutSlots { get; set; } = new();
}
