/*
 * Field style with a width, an embedded flag and optional label settings.
 */
namespace solroFen.Studio.Mobile.Json;

public class Style : ExtensibleEntity
{
    public string? Width { get; set; }
    public bool Embedded { get; set; }
    public LabelStyle? Label { get; set; }
}
