/*
 * Stored action started from a cockpit: a type, a route, integer route, action and display modes,
 * and mode, address, class formula and command strings. Default values and filters sit in get-only
 * lists that are filled in place rather than replaced. Route alone starts null.
 */
using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class CockpitActionData : EntityData
{
    public string Type { get; set; } = string.Empty;
    
    public List<DefaultValueData> DefaultValues { get; } = new();

    public int RouteMode { get; set; }

    public EndpointData Route { get; set; }
    
    public int ActionMode { get; set; }

    public int DisplayMode { get; set; }

    public string Mode { get; set; } = string.Empty;

    public string Address { get; set; } = string.Empty;

    public string ClassFormula { get; set; } = string.Empty;

    public string Command { get; set; } = string.Empty;
    
    public List<FilterData> Filters { get; } = new();
}
