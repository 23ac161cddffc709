/*
 * View made of sections of field rows, with an optional binding string.
 */
using Newtonsoft.Json;

namespace solroFen.Studio.Mobile.Json;

public class Form : View
{
    public string? Binding { get; set; }

    [JsonProperty("section")]
    public List<Section> Sections { get; set; } = new();
}
