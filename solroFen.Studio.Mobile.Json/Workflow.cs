/*
 * Root of a workflow: a start activator, a layout string, and string-keyed tables of defaults,
 * activators, wires, views, UI visuals and edges, plus optional marks.
 */
using Newtonsoft.Json;

namespace solroFen.Studio.Mobile.Json;

public class Workflow : ExtensibleEntity
{
    [JsonProperty("startActivator")]
    public string StartAction { get; set; }
    public string Layout { get; set; }
    public Dictionary<string, MobileClass> Defaults { get; set; } = new();
    /// <summary>
    /// Each Action's Name is ignored by JSON, so reading does not fill it from these keys.
    /// </summary>
    public Dictionary<string, Action> Activators { get; set; } = new();
    public Dictionary<string, Wire> Wires { get; set; } = new();
    public Dictionary<string, View> Views { get; set; } = new();
    [JsonProperty("activatorsUI")]
    public Dictionary<string, Visual> Visuals { get; set; } = new();
    public Dictionary<string, EdgeEnd> Edges { get; set; } = new();
    /// <summary>
    /// Colour accent definitions of list templates; null until the first one is added.
    /// </summary>
    public Dictionary<string, TemplateColorAccentDefinition[]>? Marks { get; set; }
}
