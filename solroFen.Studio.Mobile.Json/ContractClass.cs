/*
 * Contract class entry: backing class name, attributes keyed by string, and function settings.
 */
using Newtonsoft.Json;

namespace solroFen.Studio.Mobile.Json;

public class ContractClass : ExtensibleEntity
{
    /// <summary>
    /// Excluded from JSON; empty after reading until code sets it.
    /// </summary>
    [JsonIgnore]
    public string Name { get; set; } = string.Empty;
    public string PitClassName { get; set; } = string.Empty;
    public Dictionary<string, ContractAttribute> Attributes { get; set; } = new();
    public ContractClassFunctions Functions { get; set; } = new ();
}
