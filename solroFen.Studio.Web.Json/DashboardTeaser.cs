/*
 * The title, color and image shown for a dashboard's teaser.
 */
namespace solroFen.Studio.Web.Json;

public class DashboardTeaser : ExtensibleEntity
{
    public string? Title { get; set; }
    public string? Color { get; set; }
    public string? Image { get; set; }
}
