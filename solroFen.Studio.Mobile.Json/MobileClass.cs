/*
 * Display settings of a class: display name, sub display name and thumbnail, under keys spelled
 * exactly as the properties.
 */
using Newtonsoft.Json;

namespace solroFen.Studio.Mobile.Json;

public class MobileClass : ExtensibleEntity
{
    [JsonProperty("DisplayName")]
    public string DisplayName { get; set; }
    [JsonProperty("SubDisplayName")]
    public string SubDisplayName { get; set; }
    [JsonProperty("Thumbnail")]
    public string Thumbnail { get; set; }
}
