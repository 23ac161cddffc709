using solroFen.Studio.Core.FileStorage.DataClasses;
using solroFen.Studio.Mobile.FileStorage.Parsing;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A route: its endpoint (null when none), the display mode as int and its inputs.
/// </summary>
public class RouteData : WorkflowItemData
{
    public EndpointData? Endpoint { get; set; }
    public int Mode { get; set; }
    public List<InputData> Inputs { get; set; } = new();
}
