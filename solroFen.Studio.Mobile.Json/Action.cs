/*
 * Activator entry of a workflow: the activity it runs, display mode, input and output slots, named
 * values and conditional cases, plus any JSON keys with no matching member.
 */
using Newtonsoft.Json;

namespace solroFen.Studio.Mobile.Json;

public class Action : ExtensibleEntity
{
    /// <summary>
    /// Kept out of JSON; required so code-built instances must set it.
    /// </summary>
    [JsonIgnore]
    public required string Name { get; set; }
    public string? Activity { get; set; }
    public string? DisplayMode { get; set; }
    public string? FollowActivator { get; set; }
    [JsonProperty("in")]
    public List<Slot> InSlots { get; set; } = new();
    [JsonProperty("out")]
    public List<Slot> OutSlots { get; set; } = new();
    public Dictionary<string, string> Values { get; set; } = new();
    public Case[] Cases { get; set; } = Array.Empty<Case>();
}
