/*
 * Wizard page naming its view and listing output slots under the JSON key out.
 */
using Newtonsoft.Json;

namespace solroFen.Studio.Mobile.Json
{
    public class Page : ExtensibleEntity
    {
        public int Id { get; set; }
        public string? Name { get; set; }
        public string? View { get; set; }

        [JsonProperty("out")] public List<Slot> OutSlots { get; set; } = new();
    }
}
