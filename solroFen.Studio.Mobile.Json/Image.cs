/*
 * View of an image path with optional background colour and aspect.
 */
namespace solroFen.Studio.Mobile.Json;

public class Image : View
{
    public string? Path { get; set; }
    public string? BackgroundColor { get; set; }
    public string? Aspect { get; set; }
}
