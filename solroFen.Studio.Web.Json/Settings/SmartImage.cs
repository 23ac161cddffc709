/*
 * A settings image, such as the login background: a path and background color.
 */
namespace solroFen.Studio.Web.Json.Settings;

public class SmartImage
{
    public string? Path { get; set; }
    public string? BackgroundColor { get; set; }
}
