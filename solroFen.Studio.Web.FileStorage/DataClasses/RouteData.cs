/*
 * Describes a route workflow item. Endpoint and HandleAttribute start null, RouteMode and
 * DisplayMode start at 0, and DefaultValues starts as an empty list of setters.
 */
using Newtonsoft.Json;
using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class RouteData : WorkflowItemData
{
    // data
    public EndpointData Endpoint { get; set; }

    public int RouteMode { get; set; }

    public string HandleAttribute { get; set; }

    public List<SetterData> DefaultValues { get; set; } = new();

    public int DisplayMode { get; set; }

    public string Mode { get; set; } = string.Empty;
}
