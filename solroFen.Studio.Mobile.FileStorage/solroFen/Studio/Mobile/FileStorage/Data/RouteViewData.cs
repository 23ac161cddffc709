using solroFen.Studio.Core.FileStorage.DataClasses;
using solroFen.Studio.Mobile.FileStorage.Parsing;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// The route as stored before version 2.5 (read by RouteViewParser); the endpoint sits under Route.
/// </summary>
public class RouteViewData : WorkflowItemData
{
    public LegacyRouteData? Route { get; set; }
    public int Mode { get; set; }
    public List<InputData> Inputs { get; set; } = new();
}
