/*
 * Names the filter file that a chart applies.
 */
namespace solroFen.Studio.Web.Json;

public class ChartFilter
{
    public string? File { get; set; }
}
