/*
 * Holds the database name, stored under the JSON key _getDBName.
 */
using Newtonsoft.Json;

namespace solroFen.Studio.Mobile.Json;

public class ContractClassFunctions : ExtensibleEntity
{
    [JsonProperty("_getDBName")]
    public string DatabaseName { get; set; } = string.Empty;
}
