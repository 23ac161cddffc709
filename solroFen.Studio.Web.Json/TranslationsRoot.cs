using Newtonsoft.Json;

namespace solroFen.Studio.Web.Json;

/// <summary>
/// Root of one i18n/&lt;code&gt;.json file.
/// </summary>
public class TranslationsRoot
{
    [JsonProperty("content_from_config.json")]
    public IDictionary<string, string> Content_from_config_json { get; set; } = new Dictionary<string, string>();
}
