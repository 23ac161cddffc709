/*
 * Older route item kept so stored data can still be read. Each use triggers an obsolete warning
 * that points to RouteData.
 */
using Newtonsoft.Json;
using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.DataClasses;

[Obsolete("This class is deprecated since version 2.5. It will be removed in Version 2.11. Use the new class " + nameof(RouteData) + " instead.")]
public class RouteViewData : WorkflowItemData
{
    // data
    public LegacyRouteData Route { get; set; }
    
    public int RouteMode { get; set; }

    public string HandleAttribute { get; set; }
    
    public List<SetterData> DefaultValues { get; set; } = new();
    
    public string Mode { get; set; } = string.Empty;
}
