/*
 * A button in a chart header. Its cockpit action starts as an empty action, not null.
 */
namespace solroFen.Studio.Web.Json;

public class ChartActivator : ExtensibleEntity
{
    public string? Name { get; set; }
    public string? Icon { get; set; }
    public string? Class { get; set; }
    public CockpitAction Action { get; set; } = new();
}
