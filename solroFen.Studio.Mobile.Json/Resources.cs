/*
 * Images keyed by string, plus one text table per language, each stored under a JSON key written
 * in that language.
 */
using Newtonsoft.Json;

namespace solroFen.Studio.Mobile.Json;

public class Resources
{
    public Dictionary<string, ResourceImage> Images { get; set; } = new Dictionary<string, ResourceImage>();
    /// <summary>
    /// These have no setter, so Newtonsoft fills the existing instances in place when reading
    /// instead of replacing them.
    /// </summary>
    [JsonProperty("deutsch")] public ResourceLanguage German { get; } = new ResourceLanguage();
    [JsonProperty("english")] public ResourceLanguage English { get; } = new ResourceLanguage();
    [JsonProperty("čeština")] public ResourceLanguage Czech { get; } = new ResourceLanguage();
    [JsonProperty("français")] public ResourceLanguage French { get; } = new ResourceLanguage();
    [JsonProperty("italiano")] public ResourceLanguage Italian { get; } = new ResourceLanguage();
    [JsonProperty("español")] public ResourceLanguage Spanish { get; } = new ResourceLanguage();
}
