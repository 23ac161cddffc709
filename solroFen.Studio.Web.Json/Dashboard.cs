/*
 * A named cockpit with an optional teaser and a widget list that starts empty.
 */
namespace solroFen.Studio.Web.Json;

public class Dashboard : ExtensibleEntity
{
    public string? Name { get; set; }
    public DashboardTeaser? Teaser { get; set; }
    public List<Widget> Widgets { get; set; } = new();
}
