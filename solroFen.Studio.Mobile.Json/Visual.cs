/*
 * UI entry for an activator: required type, optional name and image.
 */
namespace solroFen.Studio.Mobile.Json;

public class Visual : ExtensibleEntity
{
    public required string Type { get; set; }
    public string? Name { get; set; }
    public string? Image { get; set; }
}
