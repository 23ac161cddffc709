/*
 * Image resource entry whose name defaults to empty.
 */
namespace solroFen.Studio.Mobile.Json;

public class ResourceImage
{
    public string Name { get; set; } = string.Empty;
}
