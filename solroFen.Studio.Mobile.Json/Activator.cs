/*
 * Points to a logic ID and a UI ID, with a flag stored under the JSON key default.
 */
using Newtonsoft.Json;

namespace solroFen.Studio.Mobile.Json;

public class Activator : ExtensibleEntity
{
   public string? LogicID { get; set; }
   [JsonProperty("uiID")]
   public string? UIID { get; set; }
   [JsonProperty("default")]
   public bool IsDefault { get; set; }
}
