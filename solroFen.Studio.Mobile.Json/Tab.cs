/*
 * One tab of a tab bar, naming its icon and view and listing output slots under the JSON key out.
 */
using Newtonsoft.Json;

namespace solroFen.Studio.Mobile.Json;

public class Tab : ExtensibleEntity
{
    public int Id { get; set; }
    public string? Name { get; set; }
    public string? Icon { get; set; }
    public string? View { get; set; }
    [JsonProperty("out")]
    public List<Slot> OutSlots { get; set; } = new List<Slot>();
}
