/*
 * The title and the header buttons of a chart's list head.
 */
namespace solroFen.Studio.Web.Json;

public class ChartHeader
{
    public string? Title { get; set; }
    public List<ChartActivator> Activators { get; set; } = new();
}
