/*
 * The navbar logo's image path, together with its width and height.
 */
namespace solroFen.Studio.Web.Json.Settings;

public class NavbarLogo
{
    public string? Path { get; set; }
    public int Width { get; set; }
    public int Height { get; set; }
}
