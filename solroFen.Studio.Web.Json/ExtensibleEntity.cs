/*
 * Newtonsoft collects any JSON properties that no member maps into CustomProperties, and writes
 * them back out on serialization.
 */
namespace solroFen.Studio.Web.Json;

public class ExtensibleEntity
{
    [Newtonsoft.Json.JsonExtensionData]
    public Dictionary<string, object?> CustomProperties { get; set; } = new();
}
